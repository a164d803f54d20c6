/*
 * Finds a two-bar bearish candlestick pattern in a list of bars. Find walks from CalculatedIndex
 * up to OHLC.Count(Data) and calls DarkCloudCoverForTheDay at each index. Each hit becomes a
 * PatternList running from the bar before to the current bar. The check reads the current bar and
 * the two before it, so index 2 is the earliest possible match. Errors inside the check are logged
 * and count as no match, so one bad bar does not end the scan.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.Drawing;
namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public class BearishDarkCloudCover : IPattern
    {

        /// <summary>
        /// Leaves Data null, so the check rejects every index until Data is assigned.
        /// </summary>
        public BearishDarkCloudCover()
        {

            Caption = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bearish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bearish.DarkCloudCover); ;
            ToolTipText = GeneralEvents.TOOLTIPETEXTBEARISHDARKCLOUDCOVER;
            CalculatedIndex = 0;
            ResultPatternList = new List<PatternList>();
        }

        public BearishDarkCloudCover(List<GraphDataItem> data)
        {

            Caption = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bearish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bearish.DarkCloudCover);
            ToolTipText = GeneralEvents.TOOLTIPETEXTBEARISHDARKCLOUDCOVER;
            CalculatedIndex = 0;
            Data = data;
            ResultPatternList = new List<PatternList>();
        }

        public string Caption { get; set; }
        public string ToolTipText { get; set; }
        /// <summary>
        /// The next index Find examines. Find and DarkCloudCoverForTheDay both write it, and Find's
        /// write at the end of a scan wins.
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
            // Begins at CalculatedIndex, which is moved past the scanned bars when the scan ends,
            // and appends only; nothing here clears the result list.
            int ii = CalculatedIndex;
            while (ii < OHLC.Count(Data))
            {
                if (DarkCloudCoverForTheDay(ii))
                {
                    List<PatternList> lst = ResultPatternList;
                    PatternList item = new PatternList();
                    item.DisplayText = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bearish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bearish.DarkCloudCover);
                    // The reported span starts at ii - 1 even though the check also tested bar ii
                    // - 2. A match needs ii of at least 2, so ii - 1 is a valid index.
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
            // If CalculatedIndex already sat at or past the count, the loop body never runs and
            // this stores the same value again.
            CalculatedIndex = ii;
        }

        public bool DarkCloudCoverForTheDay(int indxOfCurrRecord)
        {
            try
            {
                if (Data is null || indxOfCurrRecord < 2)
                {
                    // During Find this write is replaced when the scan ends. It only stays in
                    // place when the method is called on its own.
                    CalculatedIndex = indxOfCurrRecord;
                    return false;
                }
                // As in Bearish.DarkCloudCoverForTheDay, priceHigh holds a bar's open, priceLow its
                // close, Open its high and Close its low.
                float priceHigh1 = OHLC.Open(Data[indxOfCurrRecord - 2]);
                float priceHigh2 = OHLC.Open(Data[indxOfCurrRecord - 1]);
                float priceHigh3 = OHLC.Open(Data[indxOfCurrRecord]);
                float priceLow1 = OHLC.Close(Data[indxOfCurrRecord - 2]);
                float priceLow2 = OHLC.Close(Data[indxOfCurrRecord - 1]);
                float priceLow3 = OHLC.Close(Data[indxOfCurrRecord]);
                float Open2 = OHLC.High(Data[indxOfCurrRecord - 1]);
                float close2 = OHLC.Low(Data[indxOfCurrRecord - 1]);
                float Close3 = OHLC.Low(Data[indxOfCurrRecord]);

                // Every term must hold. The ratio divides by the middle bar's high minus low.
                // The last term compares the low with the close reduced by 0.25 percent, computed
                // in double: a close of 100 gives a threshold of 99.75.
                if (priceHigh1 < priceLow1 && priceLow1 < priceLow2 && priceHigh2 < priceLow2 && priceLow3 < priceHigh3 && priceLow3 < priceLow2 && Open2 < priceHigh3 && priceHigh2 < priceLow3 && ((priceLow2 - priceHigh2) / (Open2 - close2)) * 100f > 50f && Close3 >= (priceLow3 - (priceLow3 * 0.25d) / 100d))
                {
                    // Example: a middle bar opens at 100 and closes at 110, with high 112 and low
                    // 98, so its body is 10 over a range of 14, about 71 percent. A current bar
                    // that opens at 113 (above 112), closes at 104 (inside 100 to 110) and has a
                    // low of 103.8 (at or above 103.74) returns true.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception Exp)
            {
                // An index past the end of Data throws from the list indexer and ends up here. The
                // error is logged with this method's identity and the bar counts as no match.
                GeneralEvents.LogErr(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), Exp);
                return false;
            }
        }
    }
}
