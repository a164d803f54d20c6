using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    /// <summary>
    /// Every method here takes the index of the last candle and a startRecord floor, and returns
    /// false instead of throwing.
    /// </summary>
    [Serializable]
    public static class Bearish
    {
        /*Justification of Engulf Pattern
         In first three records Open<Close then it is bullish and each opens above the previous close
         In last record Close<Open then it is bearish, it opens above the previous close
         and closes below the previous open
       */
        public static bool EngulfForTheDay(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                // The window is i - 3 through i; startRecord + 3 keeps the earliest read at or
                // above startRecord. The Count check does not bound the index from above, so an
                // index past the end is caught by the catch block.
                if (indxOfCurrRecord < startRecord + 3 || objTick.Count < 3)
                    return false;

                float fltOpenDayA = objTick[indxOfCurrRecord - 3].OPrice;
                float fltOpenDayB = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayB1 = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayB2 = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayA = objTick[indxOfCurrRecord - 3].CPrice;
                float fltCloseDayB = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayB1 = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayB2 = objTick[indxOfCurrRecord].CPrice;

                // The first three candles are bullish and each opens above the previous close. The
                // last candle is bearish, opens above the close of i - 1 and closes below the open
                // of i - 1.
                if (fltOpenDayA < fltCloseDayA && fltOpenDayB < fltCloseDayB && fltOpenDayB1 < fltCloseDayB1 && fltCloseDayB2 < fltOpenDayB2
                    && (fltCloseDayA < fltOpenDayB) && (fltCloseDayB < fltOpenDayB1) && (fltCloseDayB1 < fltOpenDayB2) && (fltOpenDayB1 > fltCloseDayB2))
                {
                    return true;
                }
                return false;

            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*Justification of DarkCloudCover Pattern
         In first record Close>Open then it is bullish
         In 2nd record Close>Open then it is bullish and Close>Close(of day 1)
         In 3rd record Open>Close then it is bearish, Open>High(of day 2) and Close is inside the body of day 2
         Body of day 2 must be more than half of its High-Low and Low of day 3 is within 0.25% of its Close
       */
        public static bool DarkCloudCoverForTheDay(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                // Uses three candles, i - 2 through i.
                if (indxOfCurrRecord < startRecord + 2 || objTick.Count < 2)
                    return false;

                float fltOpenDayA = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayB = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayC = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayA = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayB = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayC = objTick[indxOfCurrRecord].CPrice;
                float fltHighDayB = objTick[indxOfCurrRecord - 1].HPrice;
                float fltLowDayB = objTick[indxOfCurrRecord - 1].LPrice;
                float fltLowDayC = objTick[indxOfCurrRecord].LPrice;

                // Float arithmetic: if the High equals the Low on the middle candle, the division
                // gives NaN or infinity instead of throwing, so the body-ratio test simply fails.
                if (fltOpenDayA < fltCloseDayA && fltCloseDayA < fltCloseDayB && fltOpenDayB < fltCloseDayB && fltCloseDayC < fltOpenDayC
                    && fltCloseDayC < fltCloseDayB && fltHighDayB < fltOpenDayC && fltOpenDayB < fltCloseDayC && ((fltCloseDayB - fltOpenDayB) / (fltHighDayB - fltLowDayB)) * 100 > 50 &&
                    (fltLowDayC >= (fltCloseDayC - (fltCloseDayC * .25 / 100.0))))
                {
                    return true;
                }

                return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*Justification of ThreeInsideDown Pattern
         In first record Open<Close then it is bullish
         In 2nd record Open<Close then it is bullish and Open>Open(of day 1)
         In 3rd record Open>Close then it is bearish, its body, High and Low are inside day 2
         In 4th record Open>Close then it is bearish, Open<Open(of day 3) and Close<Close(of day 3)
         and Close<Open(of day 2)
       */

        public static bool ThreeInsideDown(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (indxOfCurrRecord < startRecord + 3 || objTick.Count < 3)
                    return false;

                float fltOpenDayA = objTick[indxOfCurrRecord - 3].OPrice;
                float fltOpenDayB = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayB1 = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayB2 = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayA = objTick[indxOfCurrRecord - 3].CPrice;
                float fltCloseDayB = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayB1 = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayB2 = objTick[indxOfCurrRecord].CPrice;
                float fltHighDayB = objTick[indxOfCurrRecord - 2].HPrice;
                float fltHighDayB1 = objTick[indxOfCurrRecord - 1].HPrice;
                float fltLowDayB = objTick[indxOfCurrRecord - 2].LPrice;
                float fltLowDayB1 = objTick[indxOfCurrRecord - 1].LPrice;

                // The candle at i - 1 must sit inside i - 2: its body lies within the i - 2 body,
                // its High is lower and its Low is higher. The last candle opens below the open of
                // i - 1 and closes below both opens.
                if (fltOpenDayA < fltCloseDayA && fltOpenDayA < fltOpenDayB && fltOpenDayB < fltCloseDayB && fltCloseDayB1 < fltOpenDayB1
                    && fltCloseDayB2 < fltOpenDayB2 && fltOpenDayB < fltCloseDayB1 && fltOpenDayB1 < fltCloseDayB && fltCloseDayB1 > fltCloseDayB2
                    && fltOpenDayB1 > fltOpenDayB2 && fltHighDayB > fltHighDayB1 && fltLowDayB1 > fltLowDayB && fltOpenDayB > fltCloseDayB2 && fltCloseDayB > fltOpenDayB2)
                {
                    return true;
                }
                return false;

            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*Justification of ThreeOutsideDown Pattern
         In first record  Open<Close then it is bullish
         In 2nd record Open<Close then it is bullish and Open>Open(of day 1)
         In 3rd record Open>Close then it is bearish, Open>Close(of day 2) and Close<Open(of day 2)
         In 3rd record High>High(of day 2) and Low<Low(of day 2)
         In 4th record Open>Close then it is bearish, Open<Open(of day 3), Close<Close(of day 3) and Open<Close(of day 2)
       */

        public static bool ThreeOutSideDown(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (indxOfCurrRecord < startRecord + 3 || objTick.Count < 3)
                    return false;

                float fltOpenDayA = objTick[indxOfCurrRecord - 3].OPrice;
                float fltOpenDayB = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayB1 = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayB2 = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayA = objTick[indxOfCurrRecord - 3].CPrice;
                float fltCloseDayB = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayB1 = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayB2 = objTick[indxOfCurrRecord].CPrice;
                float fltHighDayB = objTick[indxOfCurrRecord - 2].HPrice;
                float fltHighDayB1 = objTick[indxOfCurrRecord - 1].HPrice;
                float fltLowDayB = objTick[indxOfCurrRecord - 2].LPrice;
                float fltLowDayB1 = objTick[indxOfCurrRecord - 1].LPrice;

                // Unlike ThreeInsideDown, the candle at i - 1 engulfs i - 2, with a higher High
                // and a lower Low.
                if (fltOpenDayA < fltCloseDayA && fltOpenDayA < fltOpenDayB && fltOpenDayB < fltCloseDayB && fltCloseDayB1 < fltOpenDayB1
                    && fltCloseDayB2 < fltOpenDayB2 && fltOpenDayB > fltCloseDayB1 && fltCloseDayB1 > fltCloseDayB2 && fltOpenDayB > fltCloseDayB2
                    && fltHighDayB < fltHighDayB1 && fltLowDayB1 < fltLowDayB && fltOpenDayB2 < fltOpenDayB1 && fltCloseDayB < fltOpenDayB1
                    && fltOpenDayB2 < fltCloseDayB)
                {
                    return true;
                }
                return false;

            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*Justification of Harami Pattern
         In first record Open<Close then it is bullish
         In 2nd record Open<Close then it is bullish and Open>Open(of day 1)
         In 3rd record Open>Close then it is bearish and its body is inside the body of day 2
         In 3rd record Low>Low(of day 2) and High<High(of day 2)
       */

        public static bool Harami(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (indxOfCurrRecord < startRecord + 2 || objTick.Count < 2)
                    return false;

                float fltOpenDayA = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayB = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayC = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayA = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayB = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayC = objTick[indxOfCurrRecord].CPrice;
                // The name says day A, but this is the High of i - 1, so the test compares the
                // High of the last candle against the previous candle.
                float fltHighDayA = objTick[indxOfCurrRecord - 1].HPrice;
                float fltHighDayB = objTick[indxOfCurrRecord].HPrice;
                float fltLowDayB = objTick[indxOfCurrRecord - 1].LPrice;
                float fltLowDayC = objTick[indxOfCurrRecord].LPrice;

                // The last term is negative or zero on its left side, because i - 1 is bullish,
                // and positive on its right side, because i is bearish, so in practice it never
                // blocks a match.
                if (fltOpenDayA < fltCloseDayA && fltOpenDayA < fltOpenDayB && fltOpenDayB < fltCloseDayB && fltOpenDayC > fltCloseDayC
                    && fltOpenDayB < fltCloseDayC && fltOpenDayC < fltCloseDayB && fltLowDayB < fltLowDayC && fltHighDayB < fltHighDayA && ((fltOpenDayB - fltCloseDayB) * 25) / 100 <= (fltCloseDayC - fltOpenDayC))
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*Justification of ThreeBlackCrows Pattern
         In each of three records Open>Close then it is bearish
         Each record opens inside the body of the previous record
         Each record closes below the close of the previous record
       */

        public static bool ThreeBlackCrows(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (indxOfCurrRecord < startRecord + 2 || objTick.Count < 2)
                    return false;

                float fltOpenDayA = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayB = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayB1 = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayA = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayB = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayB1 = objTick[indxOfCurrRecord].CPrice;

                // Each candle opens below the previous open but above the previous close, and
                // closes below the previous close.
                if (fltOpenDayA > fltCloseDayA && fltOpenDayB > fltCloseDayB && fltOpenDayB1 > fltCloseDayB1 &&
                    fltOpenDayA > fltOpenDayB && fltOpenDayB > fltOpenDayB1 && fltOpenDayB1 > fltCloseDayB &&
                    fltOpenDayB > fltCloseDayA && fltCloseDayA > fltCloseDayB && fltCloseDayB > fltCloseDayB1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*Justification of AbondedBaby Pattern
         Justification
         First record Open<Close=>Bullish day, body more than half of High-Low
         2nd record Open=Close=>Nutral day
         2nd record High>Open and Close>Low
         2nd record Low>first record's Close and Low>third record's Open
         Third record Open>Close=>Bearish day, body more than half of High-Low
         */
        public static bool AbandonedBaby(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (indxOfCurrRecord < startRecord + 2 || objTick.Count < 2)
                    return false;

                float fltOpenDayA = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayB = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayB1 = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayA = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayB = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayB1 = objTick[indxOfCurrRecord].CPrice;
                float fltHighDayA = objTick[indxOfCurrRecord - 2].HPrice;
                float fltHighDayB = objTick[indxOfCurrRecord - 1].HPrice;
                float fltHighDayB1 = objTick[indxOfCurrRecord].HPrice;
                float fltLowDayA = objTick[indxOfCurrRecord - 2].LPrice;
                float fltLowDayB = objTick[indxOfCurrRecord - 1].LPrice;
                float fltLowDayB1 = objTick[indxOfCurrRecord].LPrice;

                // Exact float equality: the middle candle matches only when open and close are
                // identical values.
                if (fltOpenDayA < fltCloseDayA && fltOpenDayB == fltCloseDayB && fltCloseDayB1 < fltOpenDayB1 && fltHighDayB > fltOpenDayB
                    && fltCloseDayB > fltLowDayB && fltCloseDayA < fltLowDayB && fltOpenDayB1 < fltLowDayB && (fltCloseDayA - fltOpenDayA) / (fltHighDayA - fltLowDayA) * 100 > 50
                    && (fltOpenDayB1 - fltCloseDayB1) / (fltHighDayB1 - fltLowDayB1) * 100 > 50)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*Justification of Gap down Pattern
           In first record Open>Close then it is bearish
           In 2nd record Open>Close=> Bearish Day
           In 2nd record High<Low(of day 1)=> Gap between the days
       */

        public static bool GapDown(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                // Two candles, i - 1 and i; the High of i must be below the Low of i - 1 to form
                // the gap.
                if (indxOfCurrRecord < startRecord + 1 || objTick.Count < 1)
                    return false;

                float fltOpenDayA = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayB = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayA = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayB = objTick[indxOfCurrRecord].CPrice;
                float fltLowDayA = objTick[indxOfCurrRecord - 1].LPrice;
                float fltHighDayB = objTick[indxOfCurrRecord].HPrice;

                if (fltOpenDayA > fltCloseDayA && fltOpenDayB > fltCloseDayB && fltLowDayA > fltHighDayB)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*Justification of Dragonfly Pattern
         First two records are bullish, 2nd record opens and closes above the 1st
         Last record Low>Close(of day 2) and High-Low within 0.2% of High
         Last record Close is not below Open - 0.1% and Close - 0.2% >= Low
      */
        public static bool DragonFlyDoji(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (indxOfCurrRecord < startRecord + 2 || objTick.Count < 2)
                    return false;

                float fltOpenDayA = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayB = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayB1 = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayA = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayB = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayB1 = objTick[indxOfCurrRecord].CPrice;
                float fltHighDayB = objTick[indxOfCurrRecord].HPrice;
                float fltLowDayB1 = objTick[indxOfCurrRecord].LPrice;

                if (fltOpenDayA < fltCloseDayA && fltOpenDayB < fltCloseDayB && fltOpenDayB > fltOpenDayA && fltCloseDayA < fltCloseDayB
                    && fltCloseDayB < fltLowDayB1 && (fltHighDayB - (fltHighDayB * .2 / 100.0)) <= fltLowDayB1
                    && (fltOpenDayB1 - (fltOpenDayB1 * .1 / 100.0)) <= fltCloseDayB1 && (fltCloseDayB1 - (fltCloseDayB1 * .2 / 100.0)) >= fltLowDayB1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*Justification of GraveStone Pattern
         First two records are bullish, 2nd record opens above the 1st
         Last record opens above Close(of day 2) and High>Open(of day 2)
         Last record Close, Low and High lie near its Open
     */
        public static bool GraveStoneDoji(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (indxOfCurrRecord < startRecord + 2 || objTick.Count < 2)
                    return false;

                float fltOpenDayC = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayC1 = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayC2 = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayC = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayC1 = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayC2 = objTick[indxOfCurrRecord].CPrice;
                float fltHighDayC2 = objTick[indxOfCurrRecord].HPrice;
                float fltLowDayC2 = objTick[indxOfCurrRecord].LPrice;

                // Requires the close to be above the open, but at or below the open plus
                // 0.025%.
                if (fltOpenDayC < fltCloseDayC && fltOpenDayC < fltOpenDayC1 && fltOpenDayC1 < fltCloseDayC1 && fltCloseDayC1 < fltOpenDayC2
                    && fltOpenDayC2 < fltCloseDayC2 && fltOpenDayC1 < fltHighDayC2 && (fltCloseDayC2 <= fltOpenDayC2 + fltOpenDayC2 * .025 / 100.0)
                    && (fltLowDayC2 <= fltCloseDayC2 - fltCloseDayC2 * .025 / 100.0) && (fltHighDayC2 <= fltOpenDayC2 + fltOpenDayC2 * .05 / 100.0))
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*
      Evening Doji Star Pattern- The first candle in the reversal formation is normally long and White.
      A bearish trend exists when this candle forms, but there is usually no clear indicator
      as to when the bearish trend will end or what type of candle formation will follow it. Generally,
      the second candle will gap above the long White candle and will include a long upper shadow
      and a short lower shadow.The Real body can be either Black or White,
      and small in terms of the overall size of the candle. In fact, the Real body of the second Candle
      could resemble a Doji or a Hanging Man. This is one reason we label it as the Evening Doji Star
      as opposed to simply an Evening Star. The third candle of a Morning Doji Star is a Black Real body
      to the shadows of a Star.
     */

        public static bool EveningDojiStar(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (indxOfCurrRecord < startRecord + 3 || objTick.Count < 3)
                    return false;

                float fltOpenDayD = objTick[indxOfCurrRecord - 3].OPrice;
                float fltOpenDayD1 = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayD2 = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayD3 = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayD1 = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayD2 = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayD3 = objTick[indxOfCurrRecord].CPrice;
                float fltHighDayD1 = objTick[indxOfCurrRecord - 2].HPrice;
                float fltHighDayD3 = objTick[indxOfCurrRecord].HPrice;
                float fltLowDayD1 = objTick[indxOfCurrRecord - 2].LPrice;
                float fltLowDayD3 = objTick[indxOfCurrRecord].LPrice;

                // fltOpenDayD is taken from i - 3, but the close of that candle is not read. The
                // middle star must have its open equal its close exactly.
                if (fltOpenDayD < fltOpenDayD1 && fltOpenDayD1 < fltCloseDayD1 && fltOpenDayD2 == fltCloseDayD2 && fltCloseDayD3 < fltOpenDayD3
                    && fltCloseDayD1 < fltOpenDayD2 && fltCloseDayD3 < fltCloseDayD1 && fltOpenDayD1 < fltCloseDayD3 && fltOpenDayD3 < fltOpenDayD2 &&
                    (((fltCloseDayD1 - fltOpenDayD1) / (fltHighDayD1 - fltLowDayD1)) * 100) > 50
                    && (((fltOpenDayD3 - fltCloseDayD3) / (fltHighDayD3 - fltLowDayD3)) * 100) > 50)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*
         Evening Star Pattern - The evening star is the opposite of the morning star, in which the first candle is long and Black.
         A Black Candle in a downtrend signifies the current direction and is confirmed by the long, Black candle.
         The Second candle has a small, White Real body and can be either hollow or filled. The third candle is a long, Black candle 
         that erases a great deal of the first candle's gains. another alternative is to open with a gap down and have a small body but
         end around the middle of the real body of the first candle(similar to a harami).The third day of the morning star formation turns in
         the opposite direction. It is the evening star's first Black Candle and has a Body which resembles the morning Star's initial White Candle.
         */

        public static bool EveningStar(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (indxOfCurrRecord < startRecord + 3 || objTick.Count < 3)
                    return false;

                float fltOpenDayD = objTick[indxOfCurrRecord - 3].OPrice;
                float fltOpenDayD1 = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayD2 = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayD3 = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayD = objTick[indxOfCurrRecord - 3].CPrice;
                float fltCloseDayD1 = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayD2 = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayD3 = objTick[indxOfCurrRecord].CPrice;

                // The checks read only opens and closes; the Highs and Lows are not read.
                if (fltOpenDayD < fltCloseDayD && fltOpenDayD < fltCloseDayD1 && fltOpenDayD1 < fltCloseDayD1 && fltCloseDayD3 < fltOpenDayD3
                    && fltCloseDayD1 < fltOpenDayD2 && fltCloseDayD1 < fltCloseDayD2 && fltOpenDayD3 < fltOpenDayD2 &&
                    fltOpenDayD3 < fltCloseDayD2 && fltCloseDayD1 < fltOpenDayD3 && fltOpenDayD1 < fltCloseDayD3)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }

        /*Justification of HangingMan Pattern
         Chek for small candle then it must be near to hammer pattern
         First two records are bullish, 2nd record opens and closes above the 1st
         Last record Open>Open(of day 2) and Close>Close(of day 2)
         Lower shadow must be greater than at leats 2 times of the upper part
      */

        public static bool HangingMan(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (indxOfCurrRecord < startRecord + 2 || objTick.Count < 2)
                    return false;

                float fltOpenDayD = objTick[indxOfCurrRecord - 2].OPrice;
                float fltOpenDayD1 = objTick[indxOfCurrRecord - 1].OPrice;
                float fltOpenDayD2 = objTick[indxOfCurrRecord].OPrice;
                float fltCloseDayD = objTick[indxOfCurrRecord - 2].CPrice;
                float fltCloseDayD1 = objTick[indxOfCurrRecord - 1].CPrice;
                float fltCloseDayD2 = objTick[indxOfCurrRecord].CPrice;
                float fltHighDayD2 = objTick[indxOfCurrRecord].HPrice;
                float fltLowDayD2 = objTick[indxOfCurrRecord].LPrice;

                // Two rising bullish candles, then a last candle that opens and closes above the
                // close of the second.
                if (fltOpenDayD1 < fltCloseDayD1 && fltOpenDayD < fltOpenDayD1 && fltCloseDayD < fltCloseDayD1 && fltOpenDayD1 < fltOpenDayD2
                    && fltCloseDayD1 < fltCloseDayD2)
                {
                    // Shadow ratio example: close 100, Low 94 and High 102 give a lower shadow of
                    // 6, which is more than 2 × 2 = 4.
                    if (fltOpenDayD2 > fltCloseDayD2 && ((fltCloseDayD2 - fltLowDayD2) > ((fltHighDayD2 - fltCloseDayD2) * 2)))
                    {
                        return true;
                    }
                    else if (fltOpenDayD2 < fltCloseDayD2 && ((fltOpenDayD2 - fltLowDayD2) > ((fltHighDayD2 - fltOpenDayD2) * 2)))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.WriteLog(System.Reflection.MethodBase.GetCurrentMethod(), exp);
                return false;
            }
        }
    }
}
