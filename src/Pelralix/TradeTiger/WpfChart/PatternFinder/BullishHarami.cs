/*
 * Finds a two-bar bullish harami in a list of price bars and records the prior bar and the current
 * bar as one match. Find scans from CalculatedIndex to the end of Data, calls
 * BullishHaramiForTheDay for each index, and then moves CalculatedIndex to Data.Count, so a repeat
 * call checks only new bars. The test reads the current bar and the two bars before it, so the
 * first two indexes never match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.WPFChartConstants;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public class BullishHarami : IPattern
    {
        #region Constructor
        public BullishHarami()
        {
            this.Caption = PatternCollection.PatternTypes.Bullish + "" + PatternCollection.Bullish.Harami;
            this.Color = Color.Blue;
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }
        public BullishHarami(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bullish + "" + PatternCollection.Bullish.Harami;
            this.Color = Color.Blue;
            this.CalculatedIndex = 0;
            this.Data = data;
            this.ResultPatternList = new List<PatternList>();
        }
        #endregion

        #region Properties
        public String Caption { get; set; }
        public String ToolTipText { get; set; }
        /// <summary>
        /// This is the next index Find will test. BullishHaramiForTheDay also writes it for indexes
        /// below 2.
        /// </summary>
        public Int32 CalculatedIndex { get; set; }
        public List<GraphDataItem> Data { get; set; }
        public List<PatternList> ResultPatternList { get; set; }
        public PatternCollection.PatternStyle PatternStyle { get; set; }
        public Color Color { get; set; }
        public lineStyle LineStyle { get; set; }
        public lineWeight LineWeight { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// This is where the scanning for result is done.
        /// </summary>
        public void Find()
        {
            // Starts at CalculatedIndex, which is moved past the scanned bars when the scan ends,
            // so repeat calls only check new bars.
            for (Int32 s = this.CalculatedIndex; s < this.Data.Count; s++)
            {
                if (this.BullishHaramiForTheDay(s))
                {
                    List<PatternList> list = this.ResultPatternList;
                    PatternList record = new PatternList();
                    record.DisplayText = PatternCollection.PatternTypes.Bullish + "" + PatternCollection.Bullish.Harami;
                    // The record spans s-1 to s, although the test also reads bar s-2. The time
                    // fields receive bar indexes.
                    record.StartIndex = s - 1;
                    record.EndIndex = s;
                    // StartDate comes from the earlier bar and EndDate from the current one.
                    record.StartDate = Convert.ToInt32(this.Data[s - 1].Date);
                    record.EndDate = Convert.ToInt32(this.Data[s].Date);
                    record.StartTime = s - 1;
                    record.EndTime = s;
                    list.Add(record);
                }
            }
            // Set after the loop, so it replaces any value the test stored for index 0 or 1.
            this.CalculatedIndex = this.Data.Count;
        }

        /// <summary>
        /// This gives true if a bullish BullishHarami is found for the given day.
        /// </summary>
        /// <param name="indxOfCurrRecord">Currenty going on day index</param>
        /// <returns>If bullish BullishHarami found for the given day, then gives true, otherwise false.</returns>
        public bool BullishHaramiForTheDay(Int32 indxOfCurrRecord)
        {
            float firstDayOpenrate;
            float firstDayCloserate;

            float secondDayOpenrate;
            float secondDayCloserate;
            // The second bar's high and low must strictly enclose the current bar's range.
            float secondDayHigh, secondDayLow;

            float thirdDayOpenrate;
            float thirdDayCloserate;
            float thirdDayHigh, thirdDayLow;
            try
            {
                // Indexes below 2 have no bar two back, so the method returns false before any
                // read.
                if ((this.Data == null) || (indxOfCurrRecord < 2))
                {
                    this.CalculatedIndex = indxOfCurrRecord;
                    return false;
                }
                //Previous day graph data items
                firstDayOpenrate = OHLC.Open(this.Data[indxOfCurrRecord - 2]);
                firstDayCloserate = OHLC.Close(this.Data[indxOfCurrRecord - 2]);
                //Any particular day graph data items
                secondDayOpenrate = OHLC.Open(this.Data[indxOfCurrRecord - 1]);
                secondDayCloserate = OHLC.Close(this.Data[indxOfCurrRecord - 1]);
                secondDayHigh = OHLC.High(this.Data[indxOfCurrRecord - 1]);
                secondDayLow = OHLC.Low(this.Data[indxOfCurrRecord - 1]);
                //next day graph data items
                thirdDayOpenrate = OHLC.Open(this.Data[indxOfCurrRecord]);
                thirdDayCloserate = OHLC.Close(this.Data[indxOfCurrRecord]);
                thirdDayHigh = OHLC.High(this.Data[indxOfCurrRecord]);
                thirdDayLow = OHLC.Low(this.Data[indxOfCurrRecord]);

                // Requires two falling bars, with the second opening below the first's open. Then
                // comes a rising bar whose body sits strictly inside the second bar's body
                // (opening above its close and closing below its open) and whose high and low sit
                // strictly inside the second bar's range.
                if (firstDayOpenrate > firstDayCloserate && firstDayOpenrate > secondDayOpenrate
                    && secondDayOpenrate > secondDayCloserate
                    && thirdDayCloserate > thirdDayOpenrate && secondDayOpenrate > thirdDayCloserate
                    && thirdDayOpenrate > secondDayCloserate
                    && secondDayHigh > thirdDayHigh && thirdDayLow > secondDayLow
                    && ((secondDayOpenrate - secondDayCloserate) * 25 / 100) <= thirdDayCloserate - thirdDayOpenrate)
                {
                    // The method reaches this return only if the rising body is at least a quarter
                    // of the falling body. A second bar with open 110 and close 100 has a body of
                    // 10, so the current bar needs close minus open of at least 2.5, for example
                    // open 101 and close 104.
                    return true;
                }
                return false;
            }
            catch (Exception err)
            {
                // Any exception from the bar reads is passed to DisplayMessage with this class's
                // message key, and the index counts as no match.
                GeneralEvents.Reference.DisplayMessage(Pelralix.TradeTiger.Global.LingualConstants.CLASS_BULLISH_HARAMI, err);
                return false;
            }
        }
        #endregion
    }


}
