/*
 * Flags a downward opening gap between two neighbouring bars. Find scans from CalculatedIndex to
 * OHLC.Count(Data) and asks GapDownForTheDay about each index. Each hit becomes a PatternList
 * spanning the previous and current bar, and the stop index is saved. The check needs each bar's
 * high above its low and the current open below the previous close; highs and lows are not
 * compared across the two bars. Errors are logged and count as no match.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.Drawing;
namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public class BearishGapDown : IPattern
    {

        /// <summary>
        /// Leaves Data null, so every index is rejected until Data is assigned.
        /// </summary>
        public BearishGapDown()
        {

            Caption = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bearish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bearish.GapDown); ;
            ToolTipText = GeneralEvents.TOOLTIPETEXTBEARISHGAPDOWN;
            CalculatedIndex = 0;
            ResultPatternList = new List<PatternList>();
        }

        public BearishGapDown(List<GraphDataItem> data)
        {

            Caption = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bearish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bearish.GapDown);
            ToolTipText = GeneralEvents.TOOLTIPETEXTBEARISHGAPDOWN;
            CalculatedIndex = 0;
            Data = data;
            ResultPatternList = new List<PatternList>();
        }

        public string Caption { get; set; }
        public string ToolTipText { get; set; }
        /// <summary>
        /// Written by Find at the end of each scan and by GapDownForTheDay when it rejects an
        /// index; Find's write comes last.
        /// </summary>
        public int CalculatedIndex { get; set; }
        public List<GraphDataItem> Data { get; set; }
        public List<PatternList> ResultPatternList { get; set; }
        public PatternCollection.PatternStyle PatternStyle { get; set; }
        public Color Color { get; set; }
        public WPFChartConstants.lineStyle LineStyle { get; set; }
        public WPFChartConstants.lineWeight LineWeight { get; set; }
        public void Find()
        {
            // Starts at CalculatedIndex, which is moved past the scanned bars when the scan ends;
            // earlier matches stay in ResultPatternList.
            int ii = CalculatedIndex;
            while (ii < OHLC.Count(Data))
            {
                // The check reads the previous bar, so index 0 never matches.
                if (GapDownForTheDay(ii))
                {
                    List<PatternList> lst = ResultPatternList;
                    PatternList item = new PatternList();
                    item.DisplayText = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bearish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bearish.GapDown);
                    // The span runs from ii - 1 to ii, the same two bars the check compared; a
                    // match implies ii is at least 1.
                    item.StartDate = OHLC.Date(Data[ii - 1]);
                    item.StartPrice = OHLC.Close(Data[ii - 1]);
                    item.EndDate = OHLC.Date(Data[ii]);
                    item.EndPrice = OHLC.Close(Data[ii]);
                    item.StartIndex = ii - 1;
                    item.EndIndex = ii;
                    ResultPatternList.Add(item);
                }

                ii += 1;
            }
            // If CalculatedIndex already sat at or past the count, the loop is skipped and the
            // same value is stored.
            CalculatedIndex = ii;
        }

        public bool GapDownForTheDay(int indxOfCurrRecord)
        {
            try
            {
                // Rejects a null Data or an index below 1 and records that index in
                // CalculatedIndex.
                if (Data is null || indxOfCurrRecord < 1)
                {
                    CalculatedIndex = indxOfCurrRecord;
                    return false;
                }
                // The first two terms below only require a nonzero range on each bar; a bar whose
                // high equals its low fails.
                float priceHigh2 = OHLC.High(Data[indxOfCurrRecord - 1]);
                float priceHigh3 = OHLC.High(Data[indxOfCurrRecord]);
                float prevLow2 = OHLC.Low(Data[indxOfCurrRecord - 1]);
                float prevLow3 = OHLC.Low(Data[indxOfCurrRecord]);
                float prevClose2 = OHLC.Close(Data[indxOfCurrRecord - 1]);
                float prevOpen3 = OHLC.Open(Data[indxOfCurrRecord]);

                // Example: a previous close of 50 and a current open of 49.5, with each bar's high
                // above its low, returns true. An open of exactly 50 fails because the comparison
                // is strict.
                if ((priceHigh2 > prevLow2) && (priceHigh3 > prevLow3) && (prevClose2 > prevOpen3))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception Exp)
            {
                // The error is logged with this method's identity and the index counts as no
                // match.
                GeneralEvents.LogErr(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), Exp);
                return false;
            }
        }
    }
}
