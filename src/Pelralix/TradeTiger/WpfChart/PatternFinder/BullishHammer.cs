/*
 * Scans a list of price bars for a one-bar bullish hammer and adds a PatternList record for each
 * bar that qualifies. Find walks from CalculatedIndex to the end of Data, asks HammerForTheDay
 * about each index, and then sets CalculatedIndex to Data.Count so the next call resumes where
 * this one stopped. HammerForTheDay reads open, close, high and low through OHLC for the current
 * bar and the two bars before it. Any exception it meets is reported and counted as no match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.WPFChartConstants;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public class BullishHammer : IPattern
    {
        #region Constructor
        public BullishHammer()
        {
            this.Caption = PatternCollection.PatternTypes.Bullish + "" + PatternCollection.Bullish.Hammer;
            this.Color = Color.Blue;
            this.CalculatedIndex = 0;
            this.ResultPatternList = new List<PatternList>();
        }
        /// <summary>
        /// Data is held by reference, so bars added to the same list later are scanned by the next
        /// Find call.
        /// </summary>
        public BullishHammer(List<GraphDataItem> data)
        {
            this.Caption = PatternCollection.PatternTypes.Bullish + "" + PatternCollection.Bullish.Hammer;
            this.Color = Color.Blue;
            this.CalculatedIndex = 0;
            this.Data = data;
            this.ResultPatternList = new List<PatternList>();
        }
        #endregion

        #region Properties
        public String Caption { get; set; }
        public String ToolTipText { get; set; }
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
            // Starts at CalculatedIndex, which is moved past the scanned bars after each call,
            // so a later call only checks bars added since.
            for (Int32 s = this.CalculatedIndex; s < this.Data.Count; s++)
            {
                if (this.HammerForTheDay(s))
                {
                    List<PatternList> list = this.ResultPatternList;
                    PatternList record = new PatternList();
                    record.DisplayText = PatternCollection.PatternTypes.Bullish + "" + PatternCollection.Bullish.Hammer;
                    // A hammer is a single bar, so start and end are both s, and the time fields
                    // also get the bar index.
                    record.StartIndex = s;
                    record.EndIndex = s;
                    record.StartDate = Convert.ToInt32(this.Data[s].Date);
                    record.EndDate = Convert.ToInt32(this.Data[s].Date);
                    record.StartTime = s;
                    record.EndTime = s;
                    list.Add(record);
                }
            }
            // This overwrites the value HammerForTheDay stores for indexes below 2, so the next
            // scan starts after the last bar checked.
            this.CalculatedIndex = this.Data.Count;
        }

        /// <summary>
        /// This gives true if a bullish Hammer is found for the given day.
        /// </summary>
        /// <param name="indxOfCurrRecord">Currenty going on day index</param>
        /// <returns>If bullish Hammer found for the given day, then gives true, otherwise false.</returns>
        public bool HammerForTheDay(Int32 indxOfCurrRecord)
        {
            float firstDayOpenrate;
            float firstDayCloserate;

            float secondDayOpenrate;
            float secondDayCloserate;

            float thirdDayOpenrate;
            float thirdDayCloserate;
            float thirdDayHigh, thirdDayLow;

            try
            {
                // Two earlier bars are needed, so indexes 0 and 1 never match.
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
                //next day graph data items
                thirdDayOpenrate = OHLC.Open(this.Data[indxOfCurrRecord]);
                thirdDayCloserate = OHLC.Close(this.Data[indxOfCurrRecord]);
                thirdDayHigh = OHLC.High(this.Data[indxOfCurrRecord]);
                thirdDayLow = OHLC.Low(this.Data[indxOfCurrRecord]);

                // Because && binds tighter than ||, this test passes whenever the current bar
                // closes above its open. A bar closing at or below its open passes only if both
                // prior bars fall, each opening and closing below the one before, the second also
                // opening above the current open and closing above the current high. It also
                // passes if the second bar opens above the current high and the current bar falls.
                if (firstDayOpenrate > firstDayCloserate && secondDayOpenrate > secondDayCloserate
                    && firstDayOpenrate > secondDayOpenrate && firstDayCloserate > secondDayCloserate && secondDayOpenrate > thirdDayOpenrate
                    && secondDayCloserate > thirdDayHigh || secondDayOpenrate > thirdDayHigh && thirdDayOpenrate > thirdDayCloserate || thirdDayOpenrate < thirdDayCloserate)
                {
                    // When open equals close, the bar goes to the else branch, where the body is 0
                    // and the body > 1 test fails.
                    if (thirdDayOpenrate > thirdDayCloserate)
                    {
                        // The lower shadow must exceed twice the body, the body must exceed 1, and
                        // the high must be less than 1 above the open. For example, open 100,
                        // close 98, low 90, high 100.5 gives 8 > 4, 2 > 1 and 100.5 < 101.
                        if ((thirdDayCloserate - thirdDayLow) > (thirdDayOpenrate - thirdDayCloserate) * 2 && (thirdDayOpenrate - thirdDayCloserate) > 1 && thirdDayHigh < thirdDayOpenrate + 1)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // The same test is mirrored for a rising bar, with the shadow measured
                        // from the open: open 98, close 100, low 90, high 100.5 gives 8 > 4, 2 > 1
                        // and 100.5 < 101.
                        if ((thirdDayOpenrate - thirdDayLow) > (thirdDayCloserate - thirdDayOpenrate) * 2 && (thirdDayCloserate - thirdDayOpenrate) > 1 && thirdDayHigh < thirdDayCloserate + 1)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception err)
            {
                // Any exception from the bar reads is passed to DisplayMessage with this class's
                // message key, and the index counts as no match, so Find keeps scanning.
                GeneralEvents.Reference.DisplayMessage(Pelralix.TradeTiger.Global.LingualConstants.CLASS_BULLISH_HAMMER, err);
                return false;
            }
        }

        #endregion
    }

}
