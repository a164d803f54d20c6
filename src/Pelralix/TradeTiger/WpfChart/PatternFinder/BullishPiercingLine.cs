/*
 * Detects a bullish piercing line in a list of price bars and records the prior bar and the
 * current bar as one match. Find walks Data from CalculatedIndex, calls PiercingLineForTheDay for
 * each index, and then advances CalculatedIndex to Data.Count, so later calls test only bars
 * appended since. The test reads the current bar and the two bars before it. Exceptions are
 * reported and counted as no match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.WPFChartConstants;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public class BullishPiercingLine : IPattern
    {
        #region Constructor
        public BullishPiercingLine()
        {
            this.Caption = PatternCollection.PatternTypes.Bullish + "" + PatternCollection.Bullish.PiercingLine;
            this.Color = Color.Blue;
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }
        public BullishPiercingLine(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bullish + "" + PatternCollection.Bullish.PiercingLine;
            this.Color = Color.Blue;
            this.CalculatedIndex = 0;
            // The list is held by reference, so bars added to it later are scanned by the next
            // Find.
            this.Data = data;
            this.ResultPatternList = new List<PatternList>();
        }
        #endregion

        #region Properties
        public String Caption { get; set; }
        public String ToolTipText { get; set; }
        public Int32 CalculatedIndex { get; set; }
        public List<GraphDataItem> Data { get; set; }
        /// <summary>
        /// Find only appends, so matches from earlier calls stay in the list.
        /// </summary>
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
            // Starts at CalculatedIndex, which is moved past the scanned bars after each call,
            // so a later call only checks bars added since.
            for (Int32 s = this.CalculatedIndex; s < this.Data.Count; s++)
            {
                if (this.PiercingLineForTheDay(s))
                {
                    List<PatternList> list = this.ResultPatternList;
                    PatternList record = new PatternList();
                    record.DisplayText = PatternCollection.PatternTypes.Bullish + "" + PatternCollection.Bullish.PiercingLine;
                    // Start is the bar before s and end is s, and StartTime and EndTime take these
                    // indexes as well.
                    record.StartIndex = s - 1;
                    record.EndIndex = s;
                    record.StartDate = Convert.ToInt32(this.Data[s - 1].Date);
                    record.EndDate = Convert.ToInt32(this.Data[s].Date);
                    record.StartTime = s - 1;
                    record.EndTime = s;
                    list.Add(record);
                }
            }
            // This overwrites what PiercingLineForTheDay stores for indexes 0 and 1.
            this.CalculatedIndex = this.Data.Count;
        }

        /// <summary>
        /// This gives true if a bullish Piercing Line is found for the given day.
        /// </summary>
        /// <param name="indxOfCurrRecord">Currenty going on day index</param>
        /// <returns>If bullish Piercing Line found for the given day, then gives true, otherwise false.</returns>
        public bool PiercingLineForTheDay(Int32 indxOfCurrRecord)
        {
            float firstDayOpenrate;
            float firstDayCloserate;
            float firstDayHigh, firstDayLow;

            float secondDayOpenrate;
            float secondDayCloserate;
            float secondDayHigh, secondDayLow;

            float thirdDayOpenrate;
            float thirdDayCloserate;
            float thirdDayHigh, thirdDayLow;

            try
            {
                // Two earlier bars are required, so the first two indexes return false without any
                // read.
                if ((this.Data == null) || (indxOfCurrRecord < 2))
                {
                    this.CalculatedIndex = indxOfCurrRecord;
                    return false;
                }
                //Previous day graph data items
                firstDayOpenrate = OHLC.Open(this.Data[indxOfCurrRecord - 2]);
                firstDayCloserate = OHLC.Close(this.Data[indxOfCurrRecord - 2]);
                firstDayHigh = OHLC.High(this.Data[indxOfCurrRecord - 2]);
                firstDayLow = OHLC.Low(this.Data[indxOfCurrRecord - 2]);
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

                // Needs two falling bars, the second opening and closing below the first. Then
                // comes a rising bar that opens below the second bar's close and closes above it
                // but still below the second bar's open.
                if (firstDayOpenrate > firstDayCloserate && secondDayOpenrate > secondDayCloserate
                    && thirdDayOpenrate < thirdDayCloserate && (firstDayOpenrate > secondDayOpenrate)
                    && (firstDayCloserate > secondDayCloserate) && secondDayOpenrate > thirdDayCloserate
                    && secondDayCloserate > thirdDayOpenrate && secondDayCloserate < thirdDayCloserate
                    && thirdDayOpenrate <= secondDayCloserate + (secondDayCloserate * 0.5/100))
                {
                    // Example: bars with open/close 120/112, 115/105 and 104/110 meet every
                    // clause. The last clause lets the open sit at most 0.5% above the second
                    // close, here up to 105.525, worked in double.
                    return true;
                }
                return false;
            }
            catch (Exception err)
            {
                // Exceptions from the bar reads go to DisplayMessage with this class's message
                // key, and the bar is treated as no match.
                GeneralEvents.Reference.DisplayMessage(Pelralix.TradeTiger.Global.LingualConstants.CLASS_BULLISH_PIERCING_LINE, err);
                return false;
            }
        }

        #endregion
    }

}
