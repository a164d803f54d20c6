using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.WpfChart.PatternFinder;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    /// <summary>
    /// Finder for the Bearish_Engulf pattern. Each match is recorded as a pair: the previous bar
    /// and the current bar.
    /// </summary>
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
            // The scan restarts at CalculatedIndex. That value only moves forward while an index
            // is under 2, so each call to Find rescans from that point and can add duplicate
            // results.
            for (int i = CalculatedIndex; i < Data.Count; i++)
            {
                if (EngulfForTheDay(i))
                {
                    List<PatternList> lstRes = ResultPatternList;
                    PatternList pattern = new PatternList();
                    pattern.PatternName = PatternCollection.PatternTypes.Bearish.ToString() + "_" + PatternCollection.Bearish.Engulf;
                    // HoverText must parse as a date. If it does not, the exception is not caught
                    // inside Find.
                    pattern.PatternBarFirstX = Convert.ToDateTime(Data[i - 1].HoverText);
                    pattern.PatternBarSecondX = Convert.ToDateTime(Data[i].HoverText);
                    pattern.PatternBarFirstY = Data[i - 1].High;
                    pattern.PatternBarSecondY = Data[i].High;
                    pattern.IndexFirst = i - 1;
                    pattern.IndexSecond = i;

                    lstRes.Add(pattern);
                }
            }
        }
        /// <summary>
        /// Looks at three bars: two up bars with rising closes, then a down bar that opens above
        /// the second close and closes below the second open.
        /// </summary>
        public bool EngulfForTheDay(int indxOfCurrRecord)
        {
            try
            {
                // The check needs the two previous bars, so any index under 2 returns false. It
                // also records that index in CalculatedIndex.
                if (Data == null || 2 > indxOfCurrRecord)
                {
                    this.CalculatedIndex = indxOfCurrRecord;
                    return false;
                }

                double x1, x2, x3;
                x1 = Data[indxOfCurrRecord - 2].Open;
                x2 = Data[indxOfCurrRecord - 1].Open;
                x3 = Data[indxOfCurrRecord].Open;

                double y1, y2, y3;
                y1 = Data[indxOfCurrRecord - 2].Close;
                y2 = Data[indxOfCurrRecord - 1].Close;
                y3 = Data[indxOfCurrRecord].Close;
                if (x1 < y1 && x2 < y2 && y3 < x3 && y1 < y2 && y2 < x3 && x2 > y3)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                AppExceptionHandler.HandleException(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                return false;
            }
        }
    }
}
