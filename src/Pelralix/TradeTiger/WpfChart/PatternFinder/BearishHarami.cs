/*
 * Looks for a three-bar pattern: two rising bars with rising closes, followed by a falling bar
 * whose body and range sit inside the middle bar and whose body is at most a quarter of the middle
 * bar's body. Find scans Data from CalculatedIndex to the end and calls HaramiForTheDay for each
 * index. It appends a PatternList to ResultPatternList for each match and then sets
 * CalculatedIndex to Data.Count. HaramiForTheDay also writes CalculatedIndex when it bails out for
 * a null list or an index below 2.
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
    public class BearishHarami : IPattern
    {
        #region IPattern Members

        /// <summary>
        /// Data stays null here; it must be set before Find runs, which reads Data.Count without a
        /// guard.
        /// </summary>
        public BearishHarami()
        {
            this.Caption = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.Harami.ToString();
            this.ToolTipText = "Harami";
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }

        public BearishHarami(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.Harami.ToString();
            this.ToolTipText = "Harami";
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
        /// Matches are appended; CalculatedIndex is moved past the scanned bars, so calling this
        /// again only checks bars added since.
        /// </summary>
        public void Find()
        {
            //
            // Bearish Harami Estimation
            //
            for (int i = CalculatedIndex; i < Data.Count; i++)
            {
                if (HaramiForTheDay(i))
                {
                    List<PatternList> res = ResultPatternList;
                    PatternList pl = new PatternList();

                    pl.DisplayText = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.Harami.ToString();
                    // Only the middle and current bars are marked; bar i - 2 takes part in the
                    // check but not in the stored span.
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
        public bool HaramiForTheDay(int indxOfCurrRecord)
        {
            try
            {
                //Three Records required to find this pattern
                if (Data == null || indxOfCurrRecord < 2)
                {
                    // Indices 0 and 1 have too few predecessors; Find's loop counter is not
                    // affected by this write.
                    CalculatedIndex = indxOfCurrRecord;
                    return false;
                }

                //Three candles where found and assigned
                float Hi0 = Convert.ToSingle(Data[indxOfCurrRecord - 2].CPrice);

                float Hi1 = Convert.ToSingle(Data[indxOfCurrRecord - 1].CPrice);

                float Hi2 = Convert.ToSingle(Data[indxOfCurrRecord].CPrice);

                float Lo0 = Convert.ToSingle(Data[indxOfCurrRecord - 2].OPrice);

                float Lo1 = Convert.ToSingle(Data[indxOfCurrRecord - 1].OPrice);

                float Lo2 = Convert.ToSingle(Data[indxOfCurrRecord].OPrice);

                float high1 = Convert.ToSingle(Data[indxOfCurrRecord - 1].HPrice);

                float high2 = Convert.ToSingle(Data[indxOfCurrRecord].HPrice);

                float low1 = Convert.ToSingle(Data[indxOfCurrRecord - 1].LPrice);

                // The test that follows adds two rules to the body rules. Bar 2's high and low
                // must lie strictly within bar 1's range. Also (Lo1 - Hi1) * 0.25 <= Hi2 - Lo2,
                // where both sides are negative, so bar 2's body may be at most a quarter of bar
                // 1's. If bar 1 runs from 100 to 108 the left side is -2; bar 2 from 106 down to
                // 104 gives -2 and passes, while 106 down to 103 gives -3 and fails.
                float low2 = Convert.ToSingle(Data[indxOfCurrRecord].LPrice);

                // Candles 0 and 1 must both be rising, with candle 1 closing higher than candle
                // 0. Candle 2 must be falling, with its body inside candle 1's body.
                if (Hi0 > Lo0 && Hi0 < Hi1 && Hi1 > Lo1 && Lo2 > Hi2 && Hi1 > Lo2 && Hi2 > Lo1 //two candles declared unhealthy
                                                                                               //Condition to recognize that one candle is contained at opposite candle
                    && low1 < low2 && high2 < high1
                    && (Lo1 - Hi1) * 25f / 100f <= Hi2 - Lo2)
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                // Exceptions such as a failed Convert.ToSingle are passed with this method to
                // GeneralEvents.Reference.OnGeneralEvent, and the bar counts as no match.
                GeneralEvents.Reference.OnGeneralEvent(System.Reflection.MethodBase.GetCurrentMethod(), e);

                return false;
            }
        }

       #endregion
    }
}
