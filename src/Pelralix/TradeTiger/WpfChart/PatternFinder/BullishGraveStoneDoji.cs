/*
 * Scans the bars for a three-bar pattern ending in a rising bar whose open sits just below its
 * close, whose high clears the close by a margin and whose low stays near the open. Find walks
 * Data from CalculatedIndex, asks GraveStoneDojiForTheDay about each index, appends a PatternList
 * to ResultPatternList for each match, and then sets CalculatedIndex to Data.Count. The check also
 * writes CalculatedIndex when it exits early.
 */
#region using...
using System;
using System.Collections.Generic;
using System.Drawing;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Pelralix.TradeTiger.Global;
#endregion
namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable()]
    public class BullishGraveStoneDoji : IPattern
    {
        #region IPattern Members

        /// <summary>
        /// Data stays null here; Find reads Data.Count without a guard, so Data must be set first.
        /// </summary>
        public BullishGraveStoneDoji()
        {
            this.Caption = PatternCollection.PatternTypes.Bullish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bullish.GraveStoneDoji.ToString();
            this.ToolTipText = "GraveStoneDoji";
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }

        public BullishGraveStoneDoji(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bullish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bullish.GraveStoneDoji.ToString();
            this.ToolTipText = "GraveStoneDoji";
            this.CalculatedIndex = 0;
            this.Data = data;
            this.ResultPatternList = new List<PatternList>();
        }

        public string Caption { get; set; }

        public string ToolTipText { get; set; }

        public int CalculatedIndex { get; set; }

        public List<GraphDataItem> Data { get; set; }

        public List<PatternList> ResultPatternList { get; set; }

        public PatternCollection.PatternStyle PatternStyle { get; set; }

        public Color Color { get; set; }

        public WPFChartConstants.lineStyle LineStyle { get; set; }

        public WPFChartConstants.lineWeight LineWeight { get; set; }


        /// <summary>
        /// Each call appends to ResultPatternList; CalculatedIndex is moved past the scanned bars,
        /// so a later call only checks bars added since.
        /// </summary>
        public void Find()
        {
            //
            // Bullish GraveStoneDoji Estimation
            //
            for (int i = CalculatedIndex; i < Data.Count; i++)
            {
                if (GraveStoneDojiForTheDay(i))
                {
                    List<PatternList> res = ResultPatternList;
                    PatternList pl = new PatternList();

                    pl.DisplayText = PatternCollection.PatternTypes.Bullish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bullish.GraveStoneDoji.ToString();
                    // Only the previous and current bars are marked and their closes stored,
                    // though the check also reads the bar at i - 2.
                    pl.StartDate = Data[i - 1].Date;
                    pl.EndDate = Data[i].Date;

                    pl.StartPrice = Convert.ToSingle(Data[i - 1].CPrice);
                    pl.EndPrice = Convert.ToSingle(Data[i].CPrice);

                    pl.StartIndex = i - 1;
                    pl.EndIndex = i;

                    res.Add(pl);
                }
            }
            CalculatedIndex = Data.Count;
        }

        //Find whether the current record are in above condition
        public bool GraveStoneDojiForTheDay(int indxOfCurrRecord)
        {
            try
            {
                //Three Records required to find this pattern
                if (Data == null || indxOfCurrRecord < 2)
                {
                    // Indices 0 and 1 have no two predecessors; this write does not change Find's
                    // loop, which is already running.
                    CalculatedIndex = indxOfCurrRecord;
                    return false;
                }

                //three candles where found and assigned
                float Hi0 = Convert.ToSingle(Data[indxOfCurrRecord - 2].CPrice);

                float Lo0 = Convert.ToSingle(Data[indxOfCurrRecord - 2].OPrice);

                float Hi1 = Convert.ToSingle(Data[indxOfCurrRecord - 1].CPrice);

                float Lo1 = Convert.ToSingle(Data[indxOfCurrRecord - 1].OPrice);

                float Hi2 = Convert.ToSingle(Data[indxOfCurrRecord].CPrice);

                float Lo2 = Convert.ToSingle(Data[indxOfCurrRecord].OPrice);

                float Hi = Convert.ToSingle(Data[indxOfCurrRecord].HPrice);

                float Lo = Convert.ToSingle(Data[indxOfCurrRecord].LPrice);

                // Hi0 to Hi2 are closes and Lo0 to Lo2 opens. Bars 0, 1 and 2 must each close
                // above their open, with bar 1 closing below bar 0's close, bar 2 closing below
                // bar 1's open, and the current high below bar 1's close. With a close of 100 the
                // open must lie in [99.975, 100) and the high must reach at least 100.05; with an
                // open of 99.98 the low must be at least about 99.955.
                if (Hi0 > Lo0 && Hi0 > Hi1 && Hi1 > Lo1 && Lo1 > Hi2 && Hi2 > Lo2 && Hi1 > Hi
                    && Lo2 >= Hi2 - (0.025 * Hi2 / 100) && Lo >= Lo2 - (0.025 * Lo2 / 100) && Hi >= Hi2 + (0.05 * Hi2 / 100))//last 2 candles has the same max price and there is a huge difference between open price and close price
                {
                    return true;
                }


                return false;
            }
            catch (Exception e)
            {
                // Exceptions, for example from Convert.ToSingle, are passed with this method to
                // GeneralEvents.Reference.OnGeneralEvent, and the bar counts as no match.
                GeneralEvents.Reference.OnGeneralEvent(System.Reflection.MethodBase.GetCurrentMethod(), e);

                return false;
            }
        }
        #endregion
    }
}
