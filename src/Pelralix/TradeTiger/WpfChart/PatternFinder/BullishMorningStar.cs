/*
 * Scans a list of chart records for a four-record bullish reversal and stores each match as a
 * marked span. Find walks forward from CalculatedIndex and asks MorningStarForTheDay about each
 * index. It adds a PatternList to ResultPatternList for each match, then moves CalculatedIndex to
 * the record count, so a later call checks only records added since. Data must be set before Find
 * runs.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.Drawing;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public class BullishMorningStar : IPattern
    {
        public BullishMorningStar()
        {
            // Caption joins the two enum names with an underscore, giving "Bullish_MorningStar";
            // Find uses the same text for each match.
            Caption = PatternCollection.PatternTypes.Bullish + "_" + PatternCollection.Bullish.MorningStar;
            ToolTipText = "Morning Star";
            CalculatedIndex = 0;
            ResultPatternList = new List<PatternList>();
        }
        public BullishMorningStar(List<GraphDataItem> data)
        {
            Caption = PatternCollection.PatternTypes.Bullish + "_" + PatternCollection.Bullish.MorningStar;
            ToolTipText = "Morning Star";
            CalculatedIndex = 0;
            Data = data;
            ResultPatternList = new List<PatternList>();
        }

        public string Caption { get; set; }

        public string ToolTipText { get; set; }

        public int CalculatedIndex { get; set; }

        public List<GraphDataItem> Data { get; set; }

        public List<PatternList> ResultPatternList { get; set; }

        public PatternCollection.PatternStyle PatternStyle { get; set; }

        public System.Drawing.Color Color { get; set; }

        public WPFChartConstants.lineStyle LineStyle { get; set; }

        public WPFChartConstants.lineWeight LineWeight { get; set; }

        /*Justification of Morning_Star Pattern
          In first record Close<Open then it is bearish
          In 2nd record Close<Open and its Low is above the High of the next record
          In last record Open<Close then it is bullish, it opens above that High and closes inside the body of the 2nd record
        */
        public void Find()
        {
            // Starting at CalculatedIndex instead of zero keeps records already scanned from being
            // matched and added a second time.
            for (int i = CalculatedIndex; i < Data.Count; i++)
            {
                if (MorningStarForTheDay(i))
                {
                    // This is the same list object as ResultPatternList, so the matches of each call
                    // are added to those of earlier calls and are never cleared here.
                    List<PatternList> ResultPatternListLocal = ResultPatternList;
                    PatternList objPatternList = new PatternList();
                    objPatternList.DisplayText = PatternCollection.PatternTypes.Bullish + "_" + PatternCollection.Bullish.MorningStar;
                    // The marked span covers only the last two of the four records checked: the
                    // gap record at i - 1 and the bullish record at i, drawn between their highs.
                    objPatternList.StartPrice = Data[i - 1].HPrice;
                    objPatternList.EndPrice = Data[i].HPrice;
                    objPatternList.StartTime = Data[i - 1].ITime;
                    objPatternList.EndTime = Data[i].ITime;
                    objPatternList.StartIndex = i - 1;
                    objPatternList.EndIndex = i;
                    ResultPatternListLocal.Add(objPatternList);
                }
            }
            CalculatedIndex = Data.Count;
        }

        public bool MorningStarForTheDay(int indxOfCurrRecord)
        {
            try
            {
                // With fewer than three earlier records the four-record window would index below
                // zero, so the check stops here. CalculatedIndex is set to this index, but Find
                // overwrites it with Data.Count when its loop ends.
                if (Data == null || indxOfCurrRecord < 3)
                {
                    CalculatedIndex = indxOfCurrRecord;
                    return false;
                }
                float fltOpenDayB = Data[indxOfCurrRecord - 3].OPrice;
                float fltCloseDayB = Data[indxOfCurrRecord - 3].CPrice;
                float fltOpenDayA = Data[indxOfCurrRecord - 2].OPrice;
                float fltCloseDayA = Data[indxOfCurrRecord - 2].CPrice;
                float fltLowDayA = Data[indxOfCurrRecord - 2].LPrice;
                // Despite its name this holds the High of record i - 1, and fltCloseDayB1 below
                // holds the Open of record i.
                float fltOpenDayB1 = Data[indxOfCurrRecord - 1].HPrice;
                float fltCloseDayB1 = Data[indxOfCurrRecord].OPrice;
                float fltCloseDayB2 = Data[indxOfCurrRecord].CPrice;
                // Worked case at i = 3: r0 (O110 C100) and r1 (O100 C90 L88) are both bearish, and
                // r2 has a High of 85; r3 has O87 C95. Then 95 > 87 makes r3 bullish, 88 > 85 gaps
                // r2 below r1, 87 > 85 opens r3 above r2, and 90 < 95 < 100 closes r3 inside r1's
                // body, so the result is true.
                if (fltOpenDayB > fltCloseDayB && fltOpenDayA > fltCloseDayA && fltCloseDayB2 > fltCloseDayB1
                    && fltLowDayA > fltOpenDayB1 && fltCloseDayB1 > fltOpenDayB1 && fltOpenDayA > fltCloseDayB2
                    && fltCloseDayB2 > fltCloseDayA)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                // Any exception, such as an index past the end of Data, is logged and treated as
                // no match.
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }
    }
}
