/*
 * Finds a three-bar bearish engulfing setup in chart bars and records each match for display. Find
 * walks Data from CalculatedIndex and asks EngulfForTheDay whether the bar at each index completes
 * the setup. Each hit is appended as a PatternList to ResultPatternList, so results build up
 * across calls. Data must be assigned, through the constructor or the property, before Find runs;
 * the parameterless constructor leaves it null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.WpfChart.PatternFinder;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public class BearishEngulf:IPattern
    {
        public string Caption { get; set; }
        public string ToolTipText { get; set; }
        public int CalculatedIndex { get; set; }
        public List<GraphDataItem> Data { get; set; }
        public List<PatternList> ResultPatternList { get; set; }

        public PatternCollection.PatternStyle PatternStyle { get; set; }
        public Color Color { get; set; }
        public WPFChartConstants.lineStyle LineStyle { get; set; }
        public WPFChartConstants.lineWeight LineWeight { get; set; }

        public BearishEngulf()
        {
            this.Caption = PatternCollection.PatternTypes.Bearish.ToString() + "_" + PatternCollection.Bearish.Engulf;
            this.ToolTipText = @"This Pattern has first bar as Down bullish and second bar as Up bullish. " +
                               @"second bar should be highest bull from high price level";
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }

        public BearishEngulf(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bearish.ToString() + "_" + PatternCollection.Bearish.Engulf;
            this.ToolTipText = @"This Pattern has first bar as Down bullish and second bar as Up bullish. " +
                               @"second bar should be highest bull from high price level";
            this.CalculatedIndex = 0;
            this.Data = data;
            this.ResultPatternList = new List<PatternList>();
        }
        public void Find()
        {
            // The scan starts at CalculatedIndex, which is moved past the scanned bars when the
            // scan ends, so a later call to Find only checks bars added since.
            for (int i = CalculatedIndex; i < Data.Count; i++)
            {
                if (EngulfForTheDay(i))
                {
                    List<PatternList> lstRes = ResultPatternList;
                    PatternList pattern = new PatternList();
                    pattern.DisplayText = PatternCollection.PatternTypes.Bearish.ToString() + "_" + PatternCollection.Bearish.Engulf;
                    // The stored pattern spans only the last two of the three bars that
                    // EngulfForTheDay reads, index i - 1 to i, and both of its prices are the bar
                    // highs.
                    pattern.StartDate = Data[i - 1].Date;
                    pattern.EndDate = Data[i].Date;
                    pattern.StartPrice = Data[i - 1].HPrice;
                    pattern.EndPrice = Data[i].HPrice;
                    pattern.StartIndex = i - 1;
                    pattern.EndIndex = i;

                    lstRes.Add(pattern);
                }
            }
            this.CalculatedIndex = Data.Count;
        }
        /// <summary>
        /// Returns true when bars i - 2 and i - 1 both close above their open and i - 1 closes
        /// higher than i - 2. Bar i must close below its open, open above the close of i - 1 and
        /// close below the open of i - 1, so its body spans the previous body.
        /// </summary>
        public bool EngulfForTheDay(int indxOfCurrRecord)
        {
            try
            {
                // Indices 0 and 1 lack two earlier bars, so they return false. The index is stored
                // in CalculatedIndex, which Find replaces with Data.Count once its loop ends.
                if (Data == null || 2 > indxOfCurrRecord)
                {
                    this.CalculatedIndex = indxOfCurrRecord;
                    return false;
                }

                double x1, x2, x3;
                x1 = Data[indxOfCurrRecord - 2].OPrice;
                x2 = Data[indxOfCurrRecord - 1].OPrice;
                x3 = Data[indxOfCurrRecord].OPrice;

                double y1, y2, y3;
                y1 = Data[indxOfCurrRecord - 2].CPrice;
                y2 = Data[indxOfCurrRecord - 1].CPrice;
                y3 = Data[indxOfCurrRecord].CPrice;
                // Example: the (open, close) bars (10, 11), (11, 12), (13, 10.5) pass, since 11 <
                // 12, 12 < 13 and 11 > 10.5.
                if (x1 < y1 && x2 < y2 && y3 < x3 && y1 < y2 && y2 < x3 && x2 > y3)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any exception, such as an index past the end of Data, goes to the application
                // handler, and the bar counts as no match.
                AppExceptionHandler.HandleException(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                return false;
            }
        }
    }
}
