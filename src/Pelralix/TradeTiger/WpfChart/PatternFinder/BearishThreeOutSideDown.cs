/*
 * Looks for a four-bar pattern. It needs a falling bar, then a second falling bar that closes
 * above the first. Next comes a rising bar whose body and range engulf the second bar, and last a
 * rising bar that opens lower and closes below both the engulfing close and the second bar's open.
 * Find scans Data from CalculatedIndex, calls ThreeOutSideDownForTheDay for each index, appends a
 * PatternList to ResultPatternList for each match, and then sets CalculatedIndex to Data.Count.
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
    public class BearishThreeOutSideDown : IPattern
    {
        #region IPattern Members

        /// <summary>
        /// Data stays null; it must be assigned before Find runs, because Find reads Data.Count
        /// outside the try.
        /// </summary>
        public BearishThreeOutSideDown()
        {
            this.Caption = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.ThreeOutSideDown.ToString();
            this.ToolTipText = "ThreeOutSideDown";
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }

        public BearishThreeOutSideDown(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.ThreeOutSideDown.ToString();
            this.ToolTipText = "ThreeOutSideDown";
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
        /// Each call appends to the existing results; CalculatedIndex is moved past the scanned
        /// bars, so a later call only checks bars added since.
        /// </summary>
        public void Find()
        {
            //
            // Bearish ThreeOutSideDown Estimation
            //
            for (int i = CalculatedIndex; i < Data.Count; i++)
            {
                if (ThreeOutSideDownForTheDay(i))
                {
                    List<PatternList> res = ResultPatternList;
                    PatternList pl = new PatternList();

                    pl.DisplayText = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.ThreeOutSideDown.ToString();
                    // The stored span runs from i - 2 to i, so the first of the four bars the
                    // check reads, at i - 3, is not part of it.
                    pl.StartDate = Data[i - 2].Date;
                    pl.EndDate = Data[i].Date;

                    pl.StartPrice = Convert.ToSingle(Data[i - 2].CPrice);
                    pl.EndPrice = Convert.ToSingle(Data[i].CPrice);

                    pl.StartIndex = i - 2;
                    pl.EndIndex = i;

                    res.Add(pl);
                }
            }
            CalculatedIndex = Data.Count;
        }

        //Find whether the current record are in above condition
        public bool ThreeOutSideDownForTheDay(int indxOfCurrRecord)
        {
            try
            {
                //Four Records required to find this pattern
                if (Data == null || indxOfCurrRecord < 3)
                {
                    // Indices 0 to 2 lack three predecessors; Find's loop counter is not affected,
                    // and Find resets CalculatedIndex at the end.
                    CalculatedIndex = indxOfCurrRecord;
                    return false;
                }

                //Four candles where found and assigned
                float Hi0 = Convert.ToSingle(Data[indxOfCurrRecord - 3].CPrice);

                float Hi1 = Convert.ToSingle(Data[indxOfCurrRecord - 2].CPrice);

                float Hi2 = Convert.ToSingle(Data[indxOfCurrRecord - 1].CPrice);

                float Hi3 = Convert.ToSingle(Data[indxOfCurrRecord].CPrice);

                float Lo0 = Convert.ToSingle(Data[indxOfCurrRecord - 3].OPrice);

                float Lo1 = Convert.ToSingle(Data[indxOfCurrRecord - 2].OPrice);

                float Lo2 = Convert.ToSingle(Data[indxOfCurrRecord - 1].OPrice);

                float Lo3 = Convert.ToSingle(Data[indxOfCurrRecord].OPrice);

                // Only bars 1 and 2 have their range read; the outer bars' highs and lows are not
                // tested.
                float high1 = Convert.ToSingle(Data[indxOfCurrRecord - 2].HPrice);

                float high2 = Convert.ToSingle(Data[indxOfCurrRecord - 1].HPrice);

                float low1 = Convert.ToSingle(Data[indxOfCurrRecord - 2].LPrice);

                float low2 = Convert.ToSingle(Data[indxOfCurrRecord - 1].LPrice);

                // This example passes. Bar 0 opens at 112 and closes at 106. Bar 1 opens at 110
                // and closes at 108, with a range of 107.5 to 110.5. Bar 2 opens at 107 and closes
                // at 111, with a range of 106 to 112. Bar 3 opens at 106 and closes at 109, below
                // both 111 and 110. Raising bar 3's close to 110 fails Hi3 < Lo1.
                if (Hi0 < Lo0 && Hi0 < Hi1 && Hi1 < Lo1 && Lo2 < Hi2 && Lo3 < Hi3 //last three candles declared unhealthy
                                                                                       //Condition to recognize that there are hanging in their own place
                    && Hi1 > Lo2 && Lo2 > Lo3 && Hi1 > Lo3
                    && high1 < high2 && low2 < low1
                    && Hi3 < Hi2 && Lo1 < Hi2 && Hi3 < Lo1)
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                // Exceptions such as a failed Convert.ToSingle are handed with this method to
                // GeneralEvents.Reference.OnGeneralEvent, and the bar counts as no match.
                GeneralEvents.Reference.OnGeneralEvent(System.Reflection.MethodBase.GetCurrentMethod(), e);

                return false;
            }
        }

        #endregion
    }
}
