#region
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Each method takes the bar list, the index of the bar under test and the first usable index.
    /// It returns true only when every comparison holds, and false for short history, bad indexes
    /// or values that fail to convert.
    /// </summary>
    public static class Bullish
    {
        /// <summary>
        /// These are scratch holders shared by every method in the class. Each method overwrites
        /// the fields it reads before comparing them, so no value carries meaning from one call to
        /// the next.
        /// </summary>
        private static DataTick A;
        private static DataTick B;
        private static DataTick C;
        private static DataTick D;

        /// <summary>
        /// This checks the current bar and the two bars before it, so the current index must be at
        /// least startRecord + 3. Example: with startRecord 10, index 13 is the first bar tested.
        /// </summary>
        public static bool EngulfForTheDay(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                // The offset is skipped when adding it would overflow int. Near int.MaxValue the
                // index check below then compares against the unshifted start.
                if (startRecord <= int.MaxValue - 3)
                    startRecord += 3;

                // An index past the end of the list is not caught here. Reading it throws, and the
                // catch below turns that into false.
                if (indxOfCurrRecord < startRecord || dtTick.Count() < 3)
                    return false;

                // Each price goes to text, then to double, then back to text and to float. Every
                // step depends on the current culture's number format. A value that will not parse
                // throws, and the catch returns false instead of reporting a pattern.
                D.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                D.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                // Two falling bars, the second closing below the first. Then a rising bar that
                // opens below the prior close and closes above the prior open, so its body covers
                // the prior body.
                if (D.Open > D.Close && A.Open > A.Close && C.Close > C.Open && D.Close > A.Close && A.Close > C.Open &&
                    A.Open < C.Close)
                    return true;
                return false;
            }
            catch (Exception)
            {
                // Any failure counts as no pattern: a null list, an index out of range, or a
                // conversion error. Callers cannot tell these cases apart from a plain miss.
                return false;
            }
        }

        public static bool PiercingLineForTheDay(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                D.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                D.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                A.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Low.ToString()).ToString());

                // The last term requires the prior falling body to be at least 0.5% of its close.
                // Example: with A.Close at 100, A.Open must be at least 100.5. The current bar
                // must also open below the prior low and close inside the prior body.
                if (D.Open > D.Close && A.Open > A.Close && C.Close > C.Open && A.Low > C.Open && A.Open > C.Close &&
                    C.Close > A.Close && A.Open >= A.Close + (A.Close * 0.5/100))
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public static bool ThreeInsideUp(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 3)
                    startRecord += 3;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 3)
                    return false;

                // This reads four bars, back to index - 3, while the guard only ensures index >=
                // startRecord + 3. With startRecord 0 and index 3, the earliest read is index 0.
                D.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                B.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                D.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].Close.ToString()).ToString());
                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                B.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                // A falling bar follows a falling bar. Then a rising bar sits inside the prior
                // body, and the current rising bar opens and closes above it while staying inside
                // the first falling body's range.
                if (D.Open > D.Close && D.Close > A.Close && A.Open > A.Close && B.Close > B.Open && C.Close > C.Open &&
                    A.Open > B.Close && B.Open > A.Close && B.Close < C.Close && B.Open < C.Open && A.Open < C.Close &&
                    A.Close < C.Open)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool ThreeOutSideUp(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 3)
                    startRecord += 3;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 3)
                    return false;

                D.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                B.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                D.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].Close.ToString()).ToString());
                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                B.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                // A falling bar follows a falling bar. Then a rising bar engulfs it, and the
                // current rising bar opens higher and closes above that engulfing close.
                if (D.Open > D.Close && D.Close > A.Close && A.Open > A.Close && B.Close > B.Open && C.Close > C.Open &&
                    B.Close > A.Open && A.Close > B.Open && C.Close > B.Close && C.Close > A.Open && C.Open > B.Open &&
                    A.Close > B.Open && C.Open > A.Close)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Harami(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                D.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                D.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                A.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].High.ToString()).ToString());
                C.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].High.ToString()).ToString());

                A.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Low.ToString()).ToString());
                C.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Low.ToString()).ToString());

                // The current rising body must sit inside the prior falling body, with its high
                // and low inside the prior range. That body must be at least 25% of the prior
                // body. Example: a prior body of 8 needs a current body of at least 2.
                if (D.Open > D.Close && D.Open > A.Open && A.Open > A.Close && C.Close > C.Open && A.Open > C.Close &&
                    C.Open > A.Close && A.High > C.High && C.Low > A.Low &&
                    (A.Open - A.Close)*25.0f/100.0f <= C.Close - C.Open)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool ThreeWhiteSoldiers(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                B.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                B.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                // Three rising bars. Each opens inside the previous body and closes above the
                // previous close.
                if (A.Open < A.Close && B.Open < B.Close && C.Open < C.Close
                    && A.Open < B.Open && B.Open < C.Open && C.Open < B.Close
                    && B.Open < A.Close && A.Close < B.Close && B.Close < C.Close
                    )
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool AbandonedBaby(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                B.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                B.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                A.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].High.ToString()).ToString());
                B.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].High.ToString()).ToString());
                C.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].High.ToString()).ToString());

                A.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Low.ToString()).ToString());
                B.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Low.ToString()).ToString());
                C.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Low.ToString()).ToString());

                // The middle bar must be a doji with equal open and close, with both wicks present
                // and the whole bar gapped below both neighbours. The outer bodies must each
                // exceed 50% of their range. Example: open 110, close 100, high 112, low 98 gives
                // 10 / 14 = 71%. A zero range divides floats by zero and yields infinity or NaN
                // rather than throwing. NaN compares false.
                if (A.Open > A.Close && B.Open == B.Close && C.Close > C.Open && B.High > B.Open &&
                    B.Close > B.Low && A.Close > B.High && C.Open > B.High &&
                    (A.Open - A.Close)/(A.High - A.Low)*100.0f > 50.0f &&
                    (C.Close - C.Open)/(C.High - C.Low)*100.0f > 50.0f)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool GapUp(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 1)
                    startRecord += 1;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 1)
                    return false;

                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                A.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].High.ToString()).ToString());
                C.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Low.ToString()).ToString());

                // Both bars rise and the current low is strictly above the prior high. Touching
                // ranges do not count as a gap.
                if (A.Open < A.Close && C.Open < C.Close && A.High < C.Low
                    )
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool DragonFlyDoji(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                D.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                D.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                C.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].High.ToString()).ToString());
                C.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Low.ToString()).ToString());

                // After two falling bars, the current open must be within 0.001% of the high, and
                // the close no more than 0.001% below the open. The low must sit at least 0.35%
                // under the close. Example: at 100 that means a high of at most 100.001 and a low
                // of at most 99.65.
                if (D.Open > D.Close && A.Open > A.Close
                    && C.Open + (C.Open*0.001/100) >= C.High
                    && C.Close >= C.Open - (C.Open*0.001/100)
                    && C.Close - (C.Close*0.35/100) >= C.Low
                    )
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool GraveStoneDoji(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                D.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                D.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                C.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].High.ToString()).ToString());
                C.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Low.ToString()).ToString());

                // The current bar must fall, closing no more than 0.025% below its open. Example:
                // with an open of 100, the close must be at least 99.975. Its whole range must
                // stay below the prior open.
                if (D.Open > D.Close && D.Open > A.Open && A.Open > A.Close
                    && A.Close > C.Open && C.Open > C.Close && A.Open > C.High
                    && C.Close >= C.Open - (C.Open*0.025/100))
                {
                    // The low must be within 0.025% of the close, so there is almost no lower
                    // wick.
                    if (C.Low >= C.Close - (C.Close*0.025/100))
                    {
                        // The high must reach at least 0.05% above the open. Example: with an open
                        // of 100, the high must be at least 100.05.
                        if (C.High >= C.Open + (C.Open*0.05/100))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool MorningDojiStar(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 3)
                    startRecord += 3;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 3)
                    return false;

                D.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                B.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                D.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].Close.ToString()).ToString());
                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                B.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                A.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].High.ToString()).ToString());
                C.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].High.ToString()).ToString());

                A.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Low.ToString()).ToString());
                C.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Low.ToString()).ToString());

                // The middle bar must have open exactly equal to close, and float equality rejects
                // near-dojis. Both outer bodies must exceed 50% of their range, with the same
                // zero-range behaviour as in AbandonedBaby.
                if (D.Open > D.Close && A.Open > A.Close && B.Open == B.Close && C.Close > C.Open && A.Close > B.Open
                    && C.Close > A.Close && A.Open > C.Close && C.Open > B.Open
                    && (A.Open - A.Close)/(A.High - A.Low)*100.0f > 50.0f &&
                    (C.Close - C.Open)/(C.High - C.Low)*100.0f > 50.0f)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool MorningStar(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 3)
                    startRecord += 3;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 3)
                    return false;

                D.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                B.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                C.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                D.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].Close.ToString()).ToString());
                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                B.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                C.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                B.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].High.ToString()).ToString());
                A.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Low.ToString()).ToString());

                // The middle bar's high must lie below the first bar's low and below the current
                // open, so it is gapped on both sides. The current close must land inside the
                // first falling body.
                if (D.Open > D.Close && A.Open > A.Close && C.Close > C.Open &&
                    A.Low > B.High && C.Open > B.High &&
                    A.Open > C.Close && C.Close > A.Close
                    )
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Hammer(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                B.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Open.ToString()).ToString());
                A.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Open.ToString()).ToString());
                // In this method D holds the current bar, A the bar two back and B the bar one
                // back.
                D.Open = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Open.ToString()).ToString());

                A.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].Close.ToString()).ToString());
                B.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].Close.ToString()).ToString());
                D.Close = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Close.ToString()).ToString());

                D.High = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].High.ToString()).ToString());
                D.Low = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].Low.ToString()).ToString());

                // Requires falling prices: the prior bar falls, and both its open and close are
                // below those of the bar before. The current open and close are lower again.
                if (B.Open > B.Close && A.Open > B.Open && A.Close > B.Close &&
                    B.Open > D.Open && B.Close > D.Close)
                {
                    // For a falling current bar, the part below the close must be more than twice
                    // the part above it. Example: with close 99, high 101 and low 94, 5 > 4 holds.
                    if (D.Open > D.Close && D.Close - D.Low > (D.High - D.Close)*2.0f)
                        return true;
                    // For a rising current bar, the distance from the open down to the low must
                    // exceed twice the distance from the open up to the high. Example: with open
                    // 100, high 101.2 and low 97, 3 > 2.4 holds.
                    if (D.Open < D.Close && D.Open - D.Low > (D.High - D.Open)*2.0f)
                        return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
