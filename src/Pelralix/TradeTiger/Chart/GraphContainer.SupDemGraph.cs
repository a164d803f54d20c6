/*
 * Classifies a stream of price bars into supply and demand zones for a chart, then draws the
 * resulting zones. GetSupDemGraph is called once per bar in chronological order, with the caller
 * carrying the shared state between calls through its ref parameters: the running sequence
 * counter, the previous valid bar (T1), the bar before it (T2) and the last formation code. Each
 * valid bar is numbered, compared against T1 for direction and bullishness, flagged for breakouts
 * from T2, and, when it is an exciting supply bar, given zone bounds taken from the bars since the
 * most recent supply bar. DrawHLSupDem later renders a list of zone items onto the price series
 * and refreshes the candlestick display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Tools;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Processes one bar and appends it to graphDataItems when valid, so graphDataItems only
        /// ever holds valid bars with consecutive Sequence numbers. The caller must reuse the same
        /// graphDataItems, supDemGraphDataItemT1, supDemGraphDataItemT2, assignValue and i
        /// variables across calls, because each call reads the state left by the one before.
        /// trendValue (1, 2 or 3) selects how the zone's first bound is measured. Any other value
        /// leaves that bound at 0 with volume 0 and an empty date string.
        /// </summary>
        private static void GetSupDemGraph(
              int trendValue,
              List<SupDemGraphDataItem> graphDataItems,
              ref SupDemGraphDataItem supDemGraphDataItemT1,
              ref SupDemGraphDataItem supDemGraphDataItemT2,
              ref int assignValue,
              ref int i,
              SupDemGraphDataItem dataItem)
        {
            // Invalid bars are skipped entirely. They get no Sequence, do not advance i, are not
            // added to graphDataItems and do not become T1.
            if (dataItem.IsDataValid)
            {
                // Sequence is taken before i is incremented, so after this step i equals
                // dataItem.Sequence + 1. The later range scans rely on that offset.
                dataItem.Sequence = i;
                i = i + 1;

                // The first valid bar has no predecessor, so it is only numbered and stored.
                // Direction, patterns and zones start with the second valid bar.
                if (supDemGraphDataItemT1 != null)
                {
                    // The bar counts as bullish when it closes above T1's open and its high clears
                    // the midpoint of T1's low and open, or when it closes below T1's open and its
                    // low goes under the midpoint of T1's high and open. Example: with T1 Open 10,
                    // Low 8 and High 12, a bar closing at 11 needs a high above (8 + 10) / 2 = 9.
                    if (((dataItem.Close > supDemGraphDataItemT1.Open) && (dataItem.High > (supDemGraphDataItemT1.Low + supDemGraphDataItemT1.Open) / 2))
                        || ((dataItem.Close < supDemGraphDataItemT1.Open) && (dataItem.Low < (supDemGraphDataItemT1.High + supDemGraphDataItemT1.Open) / 2)))
                    {
                        dataItem.IsBullish = true;
                    }
                    else { dataItem.IsBullish = false; }
                    // A close equal to T1's close counts as Up. For example, T1 Close 10 and bar
                    // Close 10 gives Up.
                    if (supDemGraphDataItemT1.Close <= dataItem.Close)
                    {
                        dataItem.Direction = TrendDirection.Up;
                    }
                    else if (supDemGraphDataItemT1.Close > dataItem.Close)
                    {
                        dataItem.Direction = TrendDirection.Down;
                    }
                    else
                    {
                        dataItem.Direction = TrendDirection.None;
                    }

                    // A boring bar that marks a trend change is promoted to Exciting before the
                    // breakout checks, so it takes the Exciting branch below.
                    if (dataItem.BEPattern == BEPattern.Boring)
                    {
                        if (dataItem.IsTrendChange)
                        {
                            dataItem.BEPattern = BEPattern.Exciting;
                        }
                    }

                    // All three breakout flags are cleared first, so a bar only keeps the flags
                    // that the current T2 justifies.
                    if (dataItem.BEPattern == BEPattern.Exciting)
                    {
                        dataItem.IsExcitingBreakOut = false;
                        dataItem.IsRegularBreakOut = false;
                        dataItem.IsExcitingTradChange = false;
                        // At this point T2 still refers to the bar two calls back among those that
                        // had a T1. It is replaced by the current bar only after these checks.
                        if (supDemGraphDataItemT2 != null)
                        {
                            // A supply or exciting-supply bar in T2 sets only the exciting
                            // breakout flag.
                            if ((supDemGraphDataItemT2.IsSupply || supDemGraphDataItemT2.IsExcitingSupply))
                            {
                                dataItem.IsExcitingBreakOut = true;
                            }
                            // An HST bar in T2 sets both the exciting and regular breakout flags.
                            if (supDemGraphDataItemT2.IsHST)
                            {
                                dataItem.IsExcitingBreakOut = true;
                                dataItem.IsRegularBreakOut = true;
                            }
                        }
                    }
                    else if ((dataItem.BEPattern == BEPattern.Boring) && dataItem.IsTrendChange)
                    {
                        dataItem.IsExcitingBreakOut = false;
                        dataItem.IsRegularBreakOut = false;
                        dataItem.IsExcitingTradChange = false;
                        // Here T2 being supply or HST sets IsExcitingTradChange rather than
                        // IsExcitingBreakOut. An HST T2 also sets the regular breakout flag.
                        if (supDemGraphDataItemT2 != null)
                        {
                            if ((supDemGraphDataItemT2.IsSupply || supDemGraphDataItemT2.IsExcitingSupply))
                            {
                                dataItem.IsExcitingTradChange = true;
                            }
                            if (supDemGraphDataItemT2.IsHST)
                            {
                                dataItem.IsExcitingTradChange = true;
                                dataItem.IsRegularBreakOut = true;
                            }
                        }
                    }
                    else
                    {
                        // Bars that are neither exciting nor boring trend changes carry no
                        // breakout flags.
                        dataItem.IsExcitingBreakOut = false;
                        dataItem.IsRegularBreakOut = false;
                        dataItem.IsExcitingTradChange = false;
                    }
                    // T2 is advanced only for bars that had a T1, so the very first valid bar
                    // never becomes T2.
                    supDemGraphDataItemT2 = dataItem;

                    // Zone bounds are computed only for exciting supply bars. They use the bars
                    // between the most recent plain supply bar and T1.
                    if (dataItem.IsExcitingSupply)
                    {
                        int startIndex = -1;
                        // The backward scan finds the latest IsSupply bar already stored. The
                        // current bar is not yet in graphDataItems, so it can never match itself.
                        // If no stored bar is a supply bar, startIndex stays -1 and no formation
                        // or zone is set.
                        for (int j = graphDataItems.Count - 1; j >= 0; j--)
                        {
                            if (graphDataItems[j].IsSupply)
                            {
                                startIndex = graphDataItems[j].Sequence;
                                break;
                            }
                        }
                        if (startIndex >= 0)
                        {
                            // Because startIndex came from a stored bar, this query always yields
                            // at least that bar. The loop breaks after the first match.
                            var supDemGraphDataItem = graphDataItems.Where(item => item.Sequence == startIndex);
                            foreach (SupDemGraphDataItem supDemGraphDataItemResult in supDemGraphDataItem)
                            {
                                // The formation code combines the supply bar's direction with the
                                // current bar's direction: Up then Up gives 1, Down then Up gives
                                // 2, Up then Down gives 3, Down then Down gives 4. Any other pair,
                                // or a current bar that is HST, gives 0.
                                if (!dataItem.IsHST)
                                {
                                    if ((supDemGraphDataItemResult.Direction == TrendDirection.Up) && (dataItem.Direction == TrendDirection.Up)) { assignValue = 1; }
                                    else if ((supDemGraphDataItemResult.Direction == TrendDirection.Down) && (dataItem.Direction == TrendDirection.Up)) { assignValue = 2; }
                                    else if ((supDemGraphDataItemResult.Direction == TrendDirection.Up) && (dataItem.Direction == TrendDirection.Down)) { assignValue = 3; }
                                    else if ((supDemGraphDataItemResult.Direction == TrendDirection.Down) && (dataItem.Direction == TrendDirection.Down)) { assignValue = 4; }
                                    else { assignValue = 0; }
                                }
                                else
                                {
                                    assignValue = 0;
                                }
                                // The numeric code is cast straight to FormationPattern, so the
                                // enum's underlying values must line up with 0 to 4. assignValue
                                // is a ref parameter, so it also keeps this code after the call
                                // returns.
                                dataItem.FormationField = (FormationPattern)assignValue;
                                break;
                            }
                            // Codes 1 and 2 build a Demand zone. Its high bound comes from the
                            // trendValue measure and its low bound is the lowest Low in the range.
                            if ((assignValue == 1) || (assignValue == 2))
                            {
                                // currentIndex equals the current bar's Sequence + 1. The range
                                // filters below, which use Sequence < currentIndex, therefore
                                // cover the stored bars from startIndex through T1.
                                int currentIndex = i;
                                int tempValue1 = 0; int tempValue2 = 0;
                                string tempDateTimeValue1 = ""; string tempDateTimeValue2 = "";
                                float d = 0; float d2 = 0; float d3 = 0; float d4 = 0;
                                bool b1 = false; float b2 = 0; float b3 = 0;
                                // Every case seeds its value from T1 and then walks Sequence
                                // numbers from i - 2, which is T1's own Sequence, down to
                                // startIndex inclusive. For example, with the current bar at
                                // Sequence 5 and startIndex 2, it visits 4, 3 and 2. The bar
                                // holding the winning value supplies the volume and DataIndex.
                                switch (trendValue)
                                {
                                    // Case 1 keeps the highest Low in the range.
                                    case 1:
                                        d = supDemGraphDataItemT1.Low;
                                        tempValue1 = supDemGraphDataItemT1.Volume;
                                        tempDateTimeValue1 = supDemGraphDataItemT1.DataIndex;
                                        // If several stored bars share a Sequence, the foreach
                                        // keeps the last one found.
                                        for (int num = i - 2; num >= startIndex; num--)
                                        {
                                            var SDGraphItem = graphDataItems.Where(item => item.Sequence == num);
                                            SupDemGraphDataItem dataItems = null;
                                            foreach (SupDemGraphDataItem current in SDGraphItem)
                                            {
                                                dataItems = current;
                                            }
                                            if (dataItems != null)
                                            {
                                                if (d < dataItems.Low)
                                                {
                                                    d = dataItems.Low;
                                                    tempValue1 = dataItems.Volume;
                                                    tempDateTimeValue1 = dataItems.DataIndex;
                                                }
                                            }
                                        }
                                        break;
                                    // Case 2 keeps the highest body top: Close for a rising bar
                                    // and Open for a falling bar.
                                    case 2:
                                        {
                                            // When Open equals Close, neither branch runs and d2
                                            // keeps its previous value. For T1 this is the initial
                                            // 0, and in the loop it is the previous bar's body
                                            // top.
                                            if (supDemGraphDataItemT1.Open < supDemGraphDataItemT1.Close) { d2 = supDemGraphDataItemT1.Close; }
                                            else if (supDemGraphDataItemT1.Open > supDemGraphDataItemT1.Close) { d2 = supDemGraphDataItemT1.Open; }
                                            d = d2;
                                            tempValue1 = supDemGraphDataItemT1.Volume;
                                            tempDateTimeValue1 = supDemGraphDataItemT1.DataIndex;
                                            for (int num = i - 2; num >= startIndex; num--)
                                            {
                                                var SDGraphItem = graphDataItems.Where(item => item.Sequence == num);
                                                SupDemGraphDataItem dataItems = null;
                                                foreach (SupDemGraphDataItem current in SDGraphItem)
                                                {
                                                    dataItems = current;
                                                }
                                                if (dataItems != null)
                                                {
                                                    if (dataItems.Open < dataItems.Close) { d2 = dataItems.Close; }
                                                    else if (dataItems.Open > dataItems.Close) { d2 = dataItems.Open; }
                                                    // Only a strictly higher body top replaces the
                                                    // current best, so on ties the bar nearest to T1
                                                    // wins.
                                                    if (d2 > d)
                                                    {
                                                        d = d2;
                                                        tempValue1 = dataItems.Volume;
                                                        tempDateTimeValue1 = dataItems.DataIndex;
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                    // Case 3 keeps the lowest body bottom: Open for a rising bar
                                    // and Close for a falling bar.
                                    case 3:
                                        {
                                            // When Open equals Close, d3 stays at its initial 0
                                            // for T1, or at the previous bar's value inside the
                                            // loop. A 0 seed means no later bar can go lower.
                                            if (supDemGraphDataItemT1.Open < supDemGraphDataItemT1.Close) { d3 = supDemGraphDataItemT1.Open; }
                                            else if (supDemGraphDataItemT1.Open > supDemGraphDataItemT1.Close) { d3 = supDemGraphDataItemT1.Close; }
                                            d = d3;
                                            tempValue1 = supDemGraphDataItemT1.Volume;
                                            tempDateTimeValue1 = supDemGraphDataItemT1.DataIndex;
                                            for (int num = i - 2; num >= startIndex; num--)
                                            {
                                                var SDGraphItem = graphDataItems.Where(item => item.Sequence == num);
                                                SupDemGraphDataItem dataItems = null;
                                                foreach (SupDemGraphDataItem current in SDGraphItem)
                                                {
                                                    dataItems = current;
                                                }
                                                if (dataItems != null)
                                                {
                                                    if (dataItems.Open < dataItems.Close) { d3 = dataItems.Open; }
                                                    else if (dataItems.Open > dataItems.Close) { d3 = dataItems.Close; }
                                                    if (d3 < d)
                                                    {
                                                        d = d3;
                                                        tempValue1 = dataItems.Volume;
                                                        tempDateTimeValue1 = dataItems.DataIndex;
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                }
                                // Both branches compute the same low bound and differ only in
                                // IsDSLogic, which is true just for code 1.
                                if (assignValue == 1)
                                {
                                    var SDGraphItem = graphDataItems.Where(item => item.Sequence >= startIndex && item.Sequence < currentIndex).ToList();
                                    // The range always contains the startIndex bar, so Min has at
                                    // least one input.
                                    d4 = SDGraphItem.Min(item => item.Low);
                                    b1 = true;
                                    // This re-selects the bars whose Low equals the minimum. They
                                    // come from the same set, so the list is never empty in
                                    // practice.
                                    var list = graphDataItems.Where(item => item.Sequence >= startIndex && item.Sequence < currentIndex && item.Low == d4).ToList<SupDemGraphDataItem>();
                                    if (list.Count() > 0)
                                    {
                                        tempValue2 = list.Min(item => item.Volume);
                                        // Among bars sharing the lowest Low, the smallest volume
                                        // is used. The DataIndex is the first by the default
                                        // string ordering among bars with that volume.
                                        tempDateTimeValue2 = list.Where(item => item.Volume == tempValue2).ToList<SupDemGraphDataItem>().Min(item => item.DataIndex);
                                    }
                                    else
                                    {
                                        // The fallback copies the high bound's volume and
                                        // DataIndex when no bar matches the minimum.
                                        tempValue2 = tempValue1;
                                        tempDateTimeValue2 = tempDateTimeValue1;
                                    }
                                }
                                else
                                {
                                    var SDGraphItem = graphDataItems.Where(item => item.Sequence >= startIndex && item.Sequence < currentIndex).ToList();
                                    d4 = SDGraphItem.Min(item => item.Low);
                                    b1 = false;
                                    var list = graphDataItems.Where(item => item.Sequence >= startIndex && item.Sequence < currentIndex && item.Low == d4).ToList<SupDemGraphDataItem>();
                                    if (list.Count() > 0)
                                    {
                                        tempValue2 = list.Min(item => item.Volume);
                                        tempDateTimeValue2 = list.Where(item => item.Volume == tempValue2).ToList<SupDemGraphDataItem>().Min(item => item.DataIndex);
                                    }
                                    else
                                    {
                                        tempValue2 = tempValue1;
                                        tempDateTimeValue2 = tempDateTimeValue1;
                                    }
                                }
                                // DemandSupplyHigh receives the trendValue measure and
                                // DemandSupplyLow receives the range minimum Low. The two are not
                                // compared, so High is not guaranteed to be above Low.
                                b2 = d;
                                b3 = d4;
                                dataItem.DemandSupplyHigh = b2;
                                dataItem.DemandSupplyLow = b3;
                                dataItem.IsDSLogic = b1;
                                dataItem.DemandSupplyDirection = DSPattern.Demand;
                                dataItem.DSHighVolume = tempValue1;
                                dataItem.DSLowVolume = tempValue2;
                                dataItem.DSHighDateTime = tempDateTimeValue1;
                                dataItem.DSLowDateTime = tempDateTimeValue2;
                            }
                            // Codes 3 and 4 build a Supply zone by mirroring the demand logic. The
                            // trendValue measure takes the opposite extreme, and the second bound
                            // is the highest High in the range.
                            if ((assignValue == 3) || (assignValue == 4))
                            {
                                // As on the demand side, the range runs from startIndex through
                                // T1, because the current bar is not stored yet.
                                int currentIndex = i;
                                int tempValue3 = 0; int tempValue4 = 0;
                                string tempDateTimeValue3 = ""; string tempDateTimeValue4 = "";
                                float e = 0; float e2 = 0; float e3 = 0; float e4 = 0;
                                bool b4 = false; float b5 = 0; float b6 = 0;
                                switch (trendValue)
                                {
                                    // Case 1 keeps the lowest High, seeded from T1.
                                    case 1:
                                        e = supDemGraphDataItemT1.High;
                                        tempValue3 = supDemGraphDataItemT1.Volume;
                                        tempDateTimeValue3 = supDemGraphDataItemT1.DataIndex;
                                        for (int num = i - 2; num >= startIndex; num--)
                                        {
                                            var SDGraphItem = graphDataItems.Where(item => item.Sequence == num);
                                            SupDemGraphDataItem dataItems = null;
                                            foreach (SupDemGraphDataItem current in SDGraphItem)
                                            {
                                                dataItems = current;
                                            }
                                            if (dataItems != null)
                                            {
                                                if (e > dataItems.High)
                                                {
                                                    e = dataItems.High;
                                                    tempValue3 = dataItems.Volume;
                                                    tempDateTimeValue3 = dataItems.DataIndex;
                                                }
                                            }
                                        }

                                        break;
                                    // Case 2 keeps the lowest body bottom: Open for a rising bar
                                    // and Close for a falling bar.
                                    case 2:
                                        {
                                            // When Open equals Close, e2 keeps its initial 0 for
                                            // T1 or the previous bar's value in the loop.
                                            if (supDemGraphDataItemT1.Open < supDemGraphDataItemT1.Close) { e2 = supDemGraphDataItemT1.Open; }
                                            else if (supDemGraphDataItemT1.Open > supDemGraphDataItemT1.Close) { e2 = supDemGraphDataItemT1.Close; }
                                            e = e2;
                                            tempValue3 = supDemGraphDataItemT1.Volume;
                                            tempDateTimeValue3 = supDemGraphDataItemT1.DataIndex;
                                            for (int num = i - 2; num >= startIndex; num--)
                                            {
                                                var SDGraphItem = graphDataItems.Where(item => item.Sequence == num);
                                                SupDemGraphDataItem dataItems = null;
                                                foreach (SupDemGraphDataItem current in SDGraphItem)
                                                {
                                                    dataItems = current;
                                                }
                                                if (dataItems != null)
                                                {
                                                    if (dataItems.Open < dataItems.Close) { e2 = dataItems.Open; }
                                                    else if (dataItems.Open > dataItems.Close) { e2 = dataItems.Close; }
                                                    if (e2 < e)
                                                    {
                                                        e = e2;
                                                        tempValue3 = dataItems.Volume;
                                                        tempDateTimeValue3 = dataItems.DataIndex;
                                                    }
                                                }
                                            }

                                            break;
                                        }
                                    // Case 3 keeps the highest body top: Close for a rising bar
                                    // and Open for a falling bar.
                                    case 3:
                                        {
                                            // When Open equals Close, e3 stays at 0 for T1 or at
                                            // the previous bar's value. Any positive body top
                                            // later replaces a 0 seed.
                                            if (supDemGraphDataItemT1.Open < supDemGraphDataItemT1.Close) { e3 = supDemGraphDataItemT1.Close; }
                                            else if (supDemGraphDataItemT1.Open > supDemGraphDataItemT1.Close) { e3 = supDemGraphDataItemT1.Open; }
                                            e = e3;
                                            tempValue3 = supDemGraphDataItemT1.Volume;
                                            tempDateTimeValue3 = supDemGraphDataItemT1.DataIndex;
                                            for (int num = i - 2; num >= startIndex; num--)
                                            {
                                                var SDGraphItem = graphDataItems.Where(item => item.Sequence == num);
                                                SupDemGraphDataItem dataItems = null;
                                                foreach (SupDemGraphDataItem current in SDGraphItem)
                                                {
                                                    dataItems = current;
                                                }
                                                if (dataItems != null)
                                                {
                                                    if (dataItems.Open < dataItems.Close) { e3 = dataItems.Close; }
                                                    else if (dataItems.Open > dataItems.Close) { e3 = dataItems.Open; }
                                                    if (e3 > e)
                                                    {
                                                        e = e3;
                                                        tempValue3 = dataItems.Volume;
                                                        tempDateTimeValue3 = dataItems.DataIndex;
                                                    }
                                                }
                                            }

                                            break;
                                        }
                                }
                                // IsDSLogic is true only for code 4. Both branches compute the
                                // same highest High and pick its volume and DataIndex the same
                                // way.
                                if (assignValue == 4)
                                {
                                    List<SupDemGraphDataItem> list = graphDataItems.Where(item => item.Sequence >= startIndex && item.Sequence < currentIndex).ToList<SupDemGraphDataItem>();
                                    e4 = list.Max(item => item.High);
                                    b4 = true;
                                    // Ties on the highest High are settled by the smallest volume,
                                    // then by the first DataIndex in default string order.
                                    list = graphDataItems.Where(item => item.Sequence >= startIndex && item.Sequence < currentIndex && item.High == e4).ToList<SupDemGraphDataItem>();
                                    if (list.Count() > 0)
                                    {
                                        tempValue4 = list.Min(item => item.Volume);
                                        tempDateTimeValue4 = list.Where(item => item.Volume == tempValue4).ToList<SupDemGraphDataItem>().Min(item => item.DataIndex);
                                    }
                                    else
                                    {
                                        tempValue4 = tempValue3;
                                        tempDateTimeValue4 = tempDateTimeValue3;
                                    }
                                }
                                else
                                {
                                    List<SupDemGraphDataItem> list = graphDataItems.Where(item => item.Sequence >= startIndex && item.Sequence < currentIndex).ToList<SupDemGraphDataItem>();
                                    e4 = list.Max(item => item.High);
                                    b4 = false;
                                    list = graphDataItems.Where(item => item.Sequence >= startIndex && item.Sequence < currentIndex && item.High == e4).ToList<SupDemGraphDataItem>();
                                    if (list.Count() > 0)
                                    {
                                        tempValue4 = list.Min(item => item.Volume);
                                        tempDateTimeValue4 = list.Where(item => item.Volume == tempValue4).ToList<SupDemGraphDataItem>().Min(item => item.DataIndex);
                                    }
                                    else
                                    {
                                        tempValue4 = tempValue3;
                                        tempDateTimeValue4 = tempDateTimeValue3;
                                    }
                                }
                                // For supply, DemandSupplyHigh gets the trendValue measure and
                                // DemandSupplyLow gets the range maximum High. With case 1, for
                                // example, High holds the lowest High and Low holds the highest
                                // High.
                                b5 = e;
                                b6 = e4;
                                dataItem.DemandSupplyHigh = b5;
                                dataItem.DemandSupplyLow = b6;
                                dataItem.IsDSLogic = b4;
                                dataItem.DemandSupplyDirection = DSPattern.Supply;
                                dataItem.DSHighVolume = tempValue3;
                                dataItem.DSLowVolume = tempValue4;
                                dataItem.DSHighDateTime = tempDateTimeValue3;
                                dataItem.DSLowDateTime = tempDateTimeValue4;
                            }
                        }
                    }
                }
                // The bar is stored only after all lookups. This keeps every scan above limited to
                // earlier bars, and the next call's T1 is this bar.
                graphDataItems.Add(dataItem);
                supDemGraphDataItemT1 = dataItem;
            }
        }
        /// <summary>
        /// Draws each qualifying zone item onto the price series and then refreshes the candlestick
        /// view. Errors are logged and swallowed, so a failing item stops the remaining drawing
        /// without reaching the caller.
        /// </summary>
        public void DrawHLSupDem(List<SupDemDataItem> supDemGraphDataItem)
        {
            // This is the same list reference, not a copy.
            List<SupDemDataItem> tempSupDemGraphDataItem = supDemGraphDataItem;
            try
            {
                // Only candle, line and close chart types draw zones. For any other type nothing
                // is drawn, but the candlestick update still runs.
                switch (this.ChartType)
                {
                    case WinFormChartConstant.ChartType.SPT_CANDLE:
                    case WinFormChartConstant.ChartType.SPT_LINE:
                    case WinFormChartConstant.ChartType.SPT_CLOSE:
                        // ToList materializes the filtered items before drawing, so the filter
                        // finishes before any item is drawn. A null list makes the LINQ Where
                        // throw, which is caught below.
                        tempSupDemGraphDataItem.Where(SupDemGraphItemgetSupDemGrapheRule).ToList().ForEach(SupDemGraphItem => { Draw_SDZone_HighLow_CandleChart(SupDemGraphItem, priceSeries); });
                        break;
                }
                // This runs after the zones are drawn, so the refresh includes them.
                UpdateCandlestick();
            }
            catch (Exception ex)
            {
                // The full exception text is logged with this control as the source.
                Logger.Logger.LogException(GeneralEvents.Reference, this, "DrawHLSupDem:Exception: " + ex.ToString());
            }
        }
    }
}
