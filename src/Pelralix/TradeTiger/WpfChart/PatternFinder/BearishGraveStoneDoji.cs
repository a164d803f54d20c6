/*
 * Scans the bar list for a three-bar pattern that ends in a falling bar whose open sits just above
 * its close and whose low reaches below that open. Find walks Data from CalculatedIndex to the
 * end, asks GraveStoneDojiForTheDay about each index, and appends a PatternList entry to
 * ResultPatternList for every match. Both methods share CalculatedIndex: the check rewrites it
 * when it exits early, and Find overwrites it with Data.Count once the loop ends.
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
    public class BearishGraveStoneDoji : IPattern
    {
        #region IPattern Members

        /// <summary>
        /// Data stays null here, so it has to be assigned before Find runs; Find's loop reads
        /// Data.Count outside any try.
        /// </summary>
        public BearishGraveStoneDoji()
        {
            this.Caption = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.GraveStoneDoji.ToString();
            this.ToolTipText = "GraveStoneDoji";
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }

        public BearishGraveStoneDoji(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.GraveStoneDoji.ToString();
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
        /// Results keep growing across calls because nothing here clears them; CalculatedIndex is
        /// moved past the scanned bars, so a later call only checks bars added since.
        /// </summary>
        public void Find()
        {
            //
            // Bearish GraveStoneDoji Estimation
            //
            for (int i = CalculatedIndex; i < Data.Count; i++)
            {
                if (GraveStoneDojiForTheDay(i))
                {
                    List<PatternList> res = ResultPatternList;
                    PatternList pl = new PatternList();

                    pl.DisplayText = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.GraveStoneDoji.ToString();
                    // The recorded span covers only the previous and the current bar, though the
                    // check also reads the bar two back; the stored prices are the closes of those
                    // two bars.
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
                    // Indices 0 and 1 lack two earlier bars. This write does not move Find's loop,
                    // whose counter is already set, and Find replaces the value with Data.Count
                    // afterwards.
                    CalculatedIndex = indxOfCurrRecord;
                    return false;
                }

                //three candles where found and assigned
                float Hi0 = Convert.ToSingle(Data[indxOfCurrRecord - 2].CPrice);

                float Hi1 = Convert.ToSingle(Data[indxOfCurrRecord - 1].CPrice);

                float Hi2 = Convert.ToSingle(Data[indxOfCurrRecord].CPrice);

                float Lo0 = Convert.ToSingle(Data[indxOfCurrRecord - 2].OPrice);

                float Lo1 = Convert.ToSingle(Data[indxOfCurrRecord - 1].OPrice);

                float Lo2 = Convert.ToSingle(Data[indxOfCurrRecord].OPrice);

                float Hi = Convert.ToSingle(Data[indxOfCurrRecord].HPrice);

                float Lo = Convert.ToSingle(Data[indxOfCurrRecord].LPrice);

                // Hi0 to Hi2 hold closes and Lo0 to Lo2 opens; Hi and Lo are the current bar's
                // high and low. Bars 0, 1 and 2 must each close below their open, with bar 1
                // closing above bar 0's close, bar 2 closing above bar 1's open, and the current
                // high above bar 1's close. With a close of 100 the open must lie in (100,
                // 100.025] and the high at most 100.05; with an open of 100.02 the low must be at
                // most about 99.995.
                if (Hi0 < Lo0 && Hi0 < Hi1 && Hi1 < Lo1 && Lo1 < Hi2 && Hi2 < Lo2 && Hi1 < Hi
                    && Lo2 <= Hi2 + (0.025 * Hi2 / 100) && Lo <= Lo2 - (0.025 * Lo2 / 100) && Hi <= Hi2 + (0.05 * Hi2 / 100))//last 2 candles has the same max price and there is only a small difference between open price and close price
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                // Any exception, for example from Convert.ToSingle on a value it cannot convert,
                // is passed with this method to GeneralEvents.Reference.OnGeneralEvent, and the
                // bar then counts as no match.
                GeneralEvents.Reference.OnGeneralEvent(System.Reflection.MethodBase.GetCurrentMethod(), e);

                return false;
            }
        }

        #endregion
    }
}
