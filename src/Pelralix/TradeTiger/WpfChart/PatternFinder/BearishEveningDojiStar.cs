/*
 * Finds a bearish pattern that uses four bars: an up bar whose body is more than half its range,
 * then a doji that opens above that bar's close, then a down bar with the same body share that
 * closes back inside the up bar's body. The first of the four bars is only checked for opening
 * below the up bar's open. Find scans from CalculatedIndex to OHLC.Count(Data), calls
 * EveningDojiStarForTheDay at each index, records each hit as a PatternList and stores where the
 * scan stopped. Indexes below 3 cannot match, and errors are logged and count as no match.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.Drawing;
namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public  class BearishEveningDojiStar : IPattern
    {
     
        /// <summary>
        /// Leaves Data null; until it is set, the check rejects every index.
        /// </summary>
        public BearishEveningDojiStar()
        {

            Caption = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bearish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bearish.EveningDojiStar); ;
            ToolTipText = GeneralEvents.TOOLTIPETEXTBEARISHEVENINGDOJISTAR;
            CalculatedIndex = 0;
            ResultPatternList = new List<PatternList>();
        }

        public BearishEveningDojiStar(List<GraphDataItem> data)
        {

            Caption = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bearish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bearish.EveningDojiStar);
            ToolTipText = GeneralEvents.TOOLTIPETEXTBEARISHEVENINGDOJISTAR;
            CalculatedIndex = 0;
            Data = data;
            ResultPatternList = new List<PatternList>();
        }

        public string Caption { get; set; }
        public string ToolTipText { get; set; }
        /// <summary>
        /// Kept between calls, so a later Find resumes at the first index not yet scanned. The
        /// check also writes it when it rejects an index.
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
            // Resumes where the last call stopped; earlier entries in ResultPatternList are kept.
            int ii = CalculatedIndex;
            while (ii < OHLC.Count(Data))
            {
                if (EveningDojiStarForTheDay(ii))
                {
                    List<PatternList> lst = ResultPatternList;
                    PatternList item = new PatternList();
                    item.DisplayText = PatternCollection.DescriptionAttr(PatternCollection.PatternTypes.Bearish) + "-" + 1 + "-" + PatternCollection.DescriptionAttr(PatternCollection.Bearish.EveningDojiStar);
                    // The reported span covers only the doji and the final bar, ii - 1 to ii,
                    // although the check read back to ii - 3.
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
            CalculatedIndex = ii;
        }

        public bool EveningDojiStarForTheDay(int indxOfCurrRecord)
        {
            try
            {
                // Rejects indexes under 3 because the reads below reach back to indxOfCurrRecord -
                // 3.
                if (Data is null || indxOfCurrRecord < 3)
                {
                    CalculatedIndex = indxOfCurrRecord;
                    return false;
                }
                // As in Bearish.EveningDojiStar, priceHigh holds a bar's open, priceLow its close,
                // Open its high and Close its low.
                float priceHigh1 = OHLC.Open(Data[indxOfCurrRecord - 3]);
                float priceHigh2 = OHLC.Open(Data[indxOfCurrRecord - 2]);
                float priceHigh3 = OHLC.Open(Data[indxOfCurrRecord - 1]);
                float priceHigh4 = OHLC.Open(Data[indxOfCurrRecord]);
                float priceLow2 = OHLC.Close(Data[indxOfCurrRecord - 2]);
                float priceLow3 = OHLC.Close(Data[indxOfCurrRecord - 1]);
                float priceLow4 = OHLC.Close(Data[indxOfCurrRecord]);
                float Open2 = OHLC.High(Data[indxOfCurrRecord - 2]);
                float Open4 = OHLC.High(Data[indxOfCurrRecord]);
                float Close2 = OHLC.Low(Data[indxOfCurrRecord - 2]);
                float Close4 = OHLC.Low(Data[indxOfCurrRecord]);

                // All conditions must hold; both ratio terms divide by high minus low, and a
                // zero range yields infinity or NaN rather than an exception, so no error is logged
                // for it.
                if (priceHigh1 < priceHigh2 && priceHigh2 < priceLow2 && priceHigh3 == priceLow3 && priceLow4 < priceHigh4 && priceLow2 < priceHigh3 && priceLow4 < priceLow2 && priceHigh2 < priceLow4 && priceHigh4 < priceHigh3 && ((priceLow2 - priceHigh2) / (Open2 - Close2) * 100f) > 50f && ((priceHigh4 - priceLow4) / (Open4 - Close4) * 100f) > 50f)
                {
                    // Example: an up bar runs from 100 to 110 with range 99 to 111, a body of 10
                    // over 12, about 83 percent. A doji at 112 opens above 110. A last bar opens
                    // at 111 (below 112) and closes at 104 (between 100 and 110), with range 103
                    // to 111.5, giving 7 over 8.5, about 82 percent. All terms pass.
                    return true;
                }
                else
                {
                    // Any failed term ends here. That includes a middle bar whose open and close
                    // differ by any amount, because the doji test is exact float equality.
                    return false;
                }
            }
            catch (Exception Exp)
            {
                // The error is logged with this method's identity and the index counts as no
                // match, so Find moves on to the next bar.
                GeneralEvents.LogErr(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod(), Exp);
                return false;
            }
        }
    }
}
