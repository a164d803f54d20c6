/*
 * Finds two-bar gap-up setups in chart bars and keeps them for display. Find scans Data from
 * CalculatedIndex and calls GapUpForTheDay for each index. For every hit it appends a PatternList
 * that runs from the previous bar to the current one, using their highs as prices.
 * ResultPatternList grows across calls, and Data must be assigned through the constructor or the
 * property before Find runs.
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
    public class BullishGapUp:IPattern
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

        public BullishGapUp()
        {
            this.Caption = PatternCollection.PatternTypes.Bullish.ToString() + "_" + PatternCollection.Bullish.GapUp;
            this.ToolTipText = "This Pattern consists 2 Bars, Where X1 Close is Higher Than X2 Open";
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }

        public BullishGapUp(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bullish.ToString() + "_" + PatternCollection.Bullish.GapUp;
            this.ToolTipText = "This Pattern consists 2 Bars, Where X1 Close is Higher Than X2 Open";
            this.CalculatedIndex = 0;
            this.Data = data;
            this.ResultPatternList = new List<PatternList>();
        }
        public void Find()
        {
            // Each match is appended to ResultPatternList; CalculatedIndex is moved past the
            // scanned bars, so running Find again only checks bars added since.
            for (int i = CalculatedIndex; i < Data.Count; i++)
            {
                if (GapUpForTheDay(i))
                {
                    List<PatternList> lstRes = ResultPatternList;
                    PatternList pattern = new PatternList();
                    pattern.DisplayText = PatternCollection.PatternTypes.Bullish.ToString() + "_" + PatternCollection.Bullish.GapUp;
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
        /// Returns true when the bar before indxOfCurrRecord and the bar at it both close above
        /// their open, and the current low is strictly above the previous high. Example: a previous
        /// high of 105 and a current low of 106 pass, while equal values fail.
        /// </summary>
        public bool GapUpForTheDay(int indxOfCurrRecord)
        {
            #region Try-Catch

            try
            {
                // Only the previous bar is read, so the earliest possible match is at index 1.
                if (Data == null || 1 > indxOfCurrRecord)
                {
                    // At index 0 the index is saved to CalculatedIndex, which Find overwrites with
                    // Data.Count after its loop.
                    this.CalculatedIndex = indxOfCurrRecord;
                    return false;
                }

                double x1O = Data[indxOfCurrRecord - 1].OPrice;
                double x1C = Data[indxOfCurrRecord - 1].CPrice;
                double x1H = Data[indxOfCurrRecord - 1].HPrice;
                double x2O = Data[indxOfCurrRecord].OPrice;
                double x2C = Data[indxOfCurrRecord].CPrice;
                double x2L = Data[indxOfCurrRecord].LPrice;

                if (x1O < x1C && x2O < x2C && x1H < x2L)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any exception, such as an index past the end of Data, is sent to the application
                // handler, and the bar counts as no match.
                AppExceptionHandler.HandleException(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                return false;
            }
            #endregion Try-Catch
        }
    }
}
