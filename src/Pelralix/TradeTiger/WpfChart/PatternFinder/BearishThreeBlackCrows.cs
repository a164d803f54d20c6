/*
 * Detects three consecutive bars that each close above their open while both opens and closes step
 * downward, each later bar closing inside the previous bar's body. Find walks Data from
 * CalculatedIndex and calls ThreeBlackCrowsForTheDay for each index. For a match it appends a
 * PatternList spanning all three bars to ResultPatternList, and afterwards it sets CalculatedIndex
 * to Data.Count. The check itself writes CalculatedIndex only when Data is null or the index is
 * below 2.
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
    public class BearishThreeBlackCrows : IPattern
    {
        #region IPattern Members

        /// <summary>
        /// Data is left null; assign it before Find, whose loop reads Data.Count unguarded.
        /// </summary>
        public BearishThreeBlackCrows()
        {
            this.Caption = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.ThreeBlackCrows.ToString();           
            this.ToolTipText = "ThreeBlackCrows";
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }

        public BearishThreeBlackCrows(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.ThreeBlackCrows.ToString();            
            this.ToolTipText = "ThreeBlackCrows";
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
        /// Appends matches to ResultPatternList without clearing it; CalculatedIndex is moved past
        /// the scanned bars, so a second call only checks bars added since.
        /// </summary>
        public void Find()
        {
            //
            // Bearish ThreeBlackCrows Estimation
            //
            for (int i = CalculatedIndex; i < Data.Count; i++)
            {
                if (ThreeBlackCrowsForTheDay(i))
                {
                    List<PatternList> res = ResultPatternList;
                    PatternList pl = new PatternList();

                    pl.DisplayText = PatternCollection.PatternTypes.Bearish.ToString() + PatternManager.PatternDelimiter + PatternCollection.Bearish.ThreeBlackCrows.ToString();
                    // The span starts at i - 2, so it covers all three bars the check reads; the
                    // stored prices are the first and last closes.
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
        public bool ThreeBlackCrowsForTheDay(int indxOfCurrRecord)
        {
            try
            {
                //Three Records required to find this pattern
                if (Data == null || indxOfCurrRecord < 2)
                {
                    // Indices 0 and 1 lack two predecessors; Find's loop is not moved by this
                    // write, and Find later resets CalculatedIndex.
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

                // Written out, the test is Hi0 > Hi1 > Hi2 > Lo1 and Hi1 > Lo0 > Lo1 > Lo2, plus
                // each close above its open. Opens 104, 102, 100 with closes 110, 108, 106 pass;
                // raising the last close to 109 fails Hi1 > Hi2.
                if (Hi0 > Lo0 && Hi1 > Lo1 && Hi2 > Lo2 //last three candles declared unhealthy
                                                        //Condition to recognize that there are hanging in their own place
                    && Hi0 > Hi1 && Hi1 > Hi2 && Hi2 > Lo1 && Hi1 > Lo0 && Lo0 > Lo1 && Lo1 > Lo2)
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                // Exceptions, for example from Convert.ToSingle, go with this method to
                // GeneralEvents.Reference.OnGeneralEvent, and the bar is treated as no match.
                GeneralEvents.Reference.OnGeneralEvent(System.Reflection.MethodBase.GetCurrentMethod(), e);

                return false;
            }
        }
        #endregion
    }
}
