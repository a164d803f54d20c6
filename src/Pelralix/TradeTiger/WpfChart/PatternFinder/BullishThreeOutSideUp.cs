/*
 * Finds a bullish pattern over four bars: a falling bar is engulfed by the rising bar after it,
 * and a further rising bar closes higher. Find scans from CalculatedIndex to OHLC.Count(Data),
 * calls ThreeOutSideUpForTheDay at each index, records each hit as a PatternList and saves where
 * the scan stopped. The check reads the current bar and the three before it, and it compares only
 * opens and closes, never highs or lows. Errors are logged and count as no match.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.Drawing;
namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public class BullishThreeOutSideUp : IPattern
    {

        /// <summary>
        /// Leaves Data null, so the check rejects every index until Data is assigned.
        /// </summary>
        public BullishThreeOutSideUp()
        {

            Caption = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bullish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bullish.ThreeOutSideUp); ;
            ToolTipText = GeneralEvents.TOOLTIPETEXTBULLISHTHREEOUTSIDEUP;
            CalculatedIndex = 0;
            ResultPatternList = new List<PatternList>();
        }

        public BullishThreeOutSideUp(List<GraphDataItem> data)
        {

            Caption = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bullish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bullish.ThreeOutSideUp);
            ToolTipText = GeneralEvents.TOOLTIPETEXTBULLISHTHREEOUTSIDEUP;
            CalculatedIndex = 0;
            Data = data;
            ResultPatternList = new List<PatternList>();
        }

        public string Caption { get; set; }
        public string ToolTipText { get; set; }
        /// <summary>
        /// Find resumes here; the check also writes it when rejecting an index, but Find overwrites
        /// it when the scan ends.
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
            // Resumes from the last stop; earlier results in ResultPatternList stay.
            int ii = CalculatedIndex;
            while (ii < OHLC.Count(Data))
            {
                if (ThreeOutSideUpForTheDay(ii))
                {
                    List<PatternList> lst = ResultPatternList;
                    PatternList item = new PatternList();
                    item.DisplayText = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bullish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bullish.ThreeOutSideUp);
                    // The span is ii - 2 to ii: the engulfed bar, the engulfing bar and the
                    // confirming bar. Bar ii - 3, which the check also read, is left out.
                    item.StartDate = OHLC.Date(Data[ii - 2]);
                    item.StartPrice = OHLC.Close(Data[ii - 2]);
                    item.EndDate = OHLC.Date(Data[ii]);
                    item.EndPrice = OHLC.Close(Data[ii]);
                    item.StartIndex = ii - 2;
                    item.EndIndex = ii;
                    ResultPatternList.Add(item);
                }

                ii += 1;
            }
            // If CalculatedIndex already sat at or past the count, the loop is skipped and the
            // same value is stored.
            CalculatedIndex = ii;
        }

        public bool ThreeOutSideUpForTheDay(int indxOfCurrRecord)
        {
            try
            {
                // Indexes below 3 are rejected because the reads reach back to indxOfCurrRecord -
                // 3.
                if (Data is null || indxOfCurrRecord < 3)
                {
                    CalculatedIndex = indxOfCurrRecord;
                    return false;
                }
                // As in Bullish.ThreeOutSideUp, the checks compare bodies: priceHigh holds a bar's
                // open and priceLow its close.
                float priceHigh1 = OHLC.Open(Data[indxOfCurrRecord - 3]);
                float priceLow1 = OHLC.Close(Data[indxOfCurrRecord - 3]);
                float priceHigh2 = OHLC.Open(Data[indxOfCurrRecord - 2]);
                float priceLow2 = OHLC.Close(Data[indxOfCurrRecord - 2]);
                float priceHigh3 = OHLC.Open(Data[indxOfCurrRecord - 1]);
                float priceLow3 = OHLC.Close(Data[indxOfCurrRecord - 1]);
                float priceHigh4 = OHLC.Open(Data[indxOfCurrRecord]);
                float priceLow4 = OHLC.Close(Data[indxOfCurrRecord]);

                // Bar ii - 3 falls and closes above bar ii - 2's close. Bar ii - 2 falls. Bar ii -
                // 1 rises, opening below ii - 2's close and closing above its open. Bar ii rises,
                // opens above ii - 1's open and ii - 2's close, and closes above ii - 1's close.
                if (priceHigh1 > priceLow1 && priceLow1 > priceLow2 && priceHigh2 > priceLow2 && priceLow3 > priceHigh3 && priceLow4 > priceHigh4 && priceHigh2 < priceLow3 && priceLow2 > priceHigh3 && priceLow3 < priceLow4 && priceHigh2 < priceLow4 && priceHigh4 > priceHigh3 && priceLow2 > priceHigh3 && priceHigh4 > priceLow2)
                {
                    // Example: bars opening and closing at 105/102, 101/99, 98/103 and 100/106
                    // meet every term, so the result is true.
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
                // match, so the scan continues.
                GeneralEvents.LogErr(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), Exp);
                return false;
            }
        }
    }
}
