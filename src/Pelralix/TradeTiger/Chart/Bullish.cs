/*
 * Tests whether the bars of a price list ending at a given index form one of several rising
 * candlestick shapes, and returns true on a match and false otherwise. Every method takes the same
 * path: it moves startRecord forward by the number of earlier bars it reserves and rejects indexes
 * before that point. It then copies the open and close, and sometimes the high and low, of the
 * bars it needs into the four shared static DataTick fields and checks one combined condition over
 * them. The fields are the only shared state. Each method writes every field member it reads
 * before reading it, so no call depends on values left by another. Any exception inside a method
 * is caught and reported as false.
 */
#region
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.TradeTiger.Chart
{
    public static class Bullish
    {
        /// <summary>
        /// Each field holds the prices of one bar while a method runs, but which list offset a
        /// letter holds differs by method: D is the oldest bar in EngulfForTheDay but the current
        /// bar in Hammer. Because the fields are static, all methods share them, and members a
        /// method does not write keep whatever the last call left.
        /// </summary>
        private static DataTick A;
        private static DataTick B;
        private static DataTick C;
        private static DataTick D;

        /// <summary>
        /// Matches a falling bar at indxOfCurrRecord - 2, then a falling bar at indxOfCurrRecord -
        /// 1 that closes lower, then a rising current bar whose body runs from below the prior
        /// close to above the prior open.
        /// </summary>
        public static bool EngulfForTheDay(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                // The addition is skipped when it would pass int.MaxValue, so the sum never wraps
                // to a negative value.
                if (startRecord <= int.MaxValue - 3)
                    startRecord += 3;

                // With startRecord 0 the current index must be at least 3, although only the two
                // bars before it are read. Nothing bounds the index by the list length, so an
                // index at or past the end throws on the first read and the catch turns that into
                // false. A null list passed this far throws from Count and ends the same way.
                if (indxOfCurrRecord < startRecord || dtTick.Count() < 3)
                    return false;

                // Each price goes through text: the raw value's ToString is parsed as a double,
                // formatted again and parsed as a float, with both steps using the current
                // culture. Text that is not a number throws a FormatException, which the catch
                // reports as false.
                D.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                D.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                // Example: D opens at 110 and closes at 105, A goes from 104 to 100, and C goes
                // from 99 to 106. D and A fall and 105 > 100. C opens at 99, below A's close of
                // 100, and closes at 106, above A's open of 104, so the result is true.
                if (D.OpenPrice > D.ClosePrice && A.OpenPrice > A.ClosePrice && C.ClosePrice > C.OpenPrice && D.ClosePrice > A.ClosePrice && A.ClosePrice > C.OpenPrice &&
                    A.OpenPrice < C.ClosePrice)
                    return true;
                return false;
            }
            catch (Exception)
            {
                // A bad index, a null list or an unparsable price all look the same to the caller
                // as no match.
                return false;
            }
        }

        /// <summary>
        /// Reads the same three bars as EngulfForTheDay but reserves only two earlier bars, so with
        /// startRecord 0 an index of 2 is accepted and reads index 0.
        /// </summary>
        public static bool PiercingLineForTheDay(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                D.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                D.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                // Only the prior bar's low is read, because the current bar's opening gap is
                // measured against it.
                A.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].LPrice.ToString()).ToString());

                // The last term requires the prior falling body to be at least 0.5% of its close.
                // Example: with A.ClosePrice at 100, A.OpenPrice must be at least 100.5. The current bar
                // must also open below the prior low and close inside the prior body.
                if (D.OpenPrice > D.ClosePrice && A.OpenPrice > A.ClosePrice && C.ClosePrice > C.OpenPrice && A.LowPrice > C.OpenPrice && A.OpenPrice > C.ClosePrice &&
                    C.ClosePrice > A.ClosePrice && A.OpenPrice >= A.ClosePrice + (A.ClosePrice * 0.5/100))
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Uses D at indxOfCurrRecord - 3, A at - 2, B at - 1 and C at the current index. D and A
        /// fall, with A closing lower. B rises with its whole body inside A's body. C rises,
        /// opening above both B's open and A's close and closing above both B's close and A's open.
        /// </summary>
        public static bool ThreeInsideUp(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 3)
                    startRecord += 3;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 3)
                    return false;

                D.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                B.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                D.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].CPrice.ToString()).ToString());
                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                B.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                // Example: D goes from 112 to 108, A from 107 to 100, B from 101 to 105 and C from
                // 102 to 108. B's body lies inside A's. C opens at 102, above 101 and 100, and
                // closes at 108, above 105 and 107, so every term holds.
                if (D.OpenPrice > D.ClosePrice && D.ClosePrice > A.ClosePrice && A.OpenPrice > A.ClosePrice && B.ClosePrice > B.OpenPrice && C.ClosePrice > C.OpenPrice &&
                    A.OpenPrice > B.ClosePrice && B.OpenPrice > A.ClosePrice && B.ClosePrice < C.ClosePrice && B.OpenPrice < C.OpenPrice && A.OpenPrice < C.ClosePrice &&
                    A.ClosePrice < C.OpenPrice)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same four bar slots as ThreeInsideUp, but here B rises and its body covers A's:
        /// B opens below A's close and closes above A's open. C then opens above B's open and A's
        /// close and closes above B's close and A's open.
        /// </summary>
        public static bool ThreeOutSideUp(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 3)
                    startRecord += 3;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 3)
                    return false;

                D.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                B.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                D.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].CPrice.ToString()).ToString());
                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                B.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                // Example: D goes from 112 to 108, A from 106 to 102, B from 101 to 107 and C from
                // 103 to 110. B opens at 101, below 102, and closes at 107, above 106. C opens at
                // 103, above 101 and 102, and closes at 110, above 107 and 106, so the result is
                // true.
                if (D.OpenPrice > D.ClosePrice && D.ClosePrice > A.ClosePrice && A.OpenPrice > A.ClosePrice && B.ClosePrice > B.OpenPrice && C.ClosePrice > C.OpenPrice &&
                    B.ClosePrice > A.OpenPrice && A.ClosePrice > B.OpenPrice && C.ClosePrice > B.ClosePrice && C.ClosePrice > A.OpenPrice && C.OpenPrice > B.OpenPrice &&
                    A.ClosePrice > B.OpenPrice && C.OpenPrice > A.ClosePrice)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Looks for a falling bar A at indxOfCurrRecord - 1 after a falling bar D that opened
        /// higher than A. It then needs a rising current bar C whose body lies inside A's body and
        /// whose high and low lie strictly inside A's high and low.
        /// </summary>
        public static bool Harami(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                D.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                D.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                A.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].HPrice.ToString()).ToString());
                C.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());

                A.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].LPrice.ToString()).ToString());
                C.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());

                // The last term needs C's body to be at least a quarter of A's body. Example: A
                // falls from 110 to 100, a body of 10, so C needs a body of at least 2.5. A C
                // rising from 102 to 105 passes, and one rising from 102 to 104 fails.
                if (D.OpenPrice > D.ClosePrice && D.OpenPrice > A.OpenPrice && A.OpenPrice > A.ClosePrice && C.ClosePrice > C.OpenPrice && A.OpenPrice > C.ClosePrice &&
                    C.OpenPrice > A.ClosePrice && A.HighPrice > C.HighPrice && C.LowPrice > A.LowPrice &&
                    (A.OpenPrice - A.ClosePrice)*25.0f/100.0f <= C.ClosePrice - C.OpenPrice)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks three rising bars A, B and C at indxOfCurrRecord - 2, - 1 and the current index,
        /// and does not touch D. Each bar opens inside the previous bar's body and closes above the
        /// previous close.
        /// </summary>
        public static bool ThreeWhiteSoldiers(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                B.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                B.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                // Example: A goes from 100 to 105, B from 103 to 108 and C from 106 to 112. B
                // opens between 100 and 105, C opens between 103 and 108, and the closes rise 105,
                // 108, 112, so the result is true.
                if (A.OpenPrice < A.ClosePrice && B.OpenPrice < B.ClosePrice && C.OpenPrice < C.ClosePrice
                    && A.OpenPrice < B.OpenPrice && B.OpenPrice < C.OpenPrice && C.OpenPrice < B.ClosePrice
                    && B.OpenPrice < A.ClosePrice && A.ClosePrice < B.ClosePrice && B.ClosePrice < C.ClosePrice
                    )
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Looks for a falling bar A, then a middle bar B whose open equals its close and that lies
        /// wholly below A's close and C's open, then a rising current bar C. A and C must also have
        /// bodies larger than half their high-to-low range.
        /// </summary>
        public static bool AbandonedBaby(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                B.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                B.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                A.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].HPrice.ToString()).ToString());
                B.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].HPrice.ToString()).ToString());
                C.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());

                A.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].LPrice.ToString()).ToString());
                B.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].LPrice.ToString()).ToString());
                C.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());

                // B's open and close are compared with exact float equality after the text round
                // trip. The ratio terms use float division, which does not throw on a zero range:
                // it yields infinity or NaN instead of reaching the catch, and any comparison with
                // NaN is false. Example: A opens at 110 and closes at 100 with a high of 111 and a
                // low of 99, so 10 / 12 * 100 is about 83.3, which is above 50.
                if (A.OpenPrice > A.ClosePrice && B.OpenPrice == B.ClosePrice && C.ClosePrice > C.OpenPrice && B.HighPrice > B.OpenPrice &&
                    B.ClosePrice > B.LowPrice && A.ClosePrice > B.HighPrice && C.OpenPrice > B.HighPrice &&
                    (A.OpenPrice - A.ClosePrice)/(A.HighPrice - A.LowPrice)*100.0f > 50.0f &&
                    (C.ClosePrice - C.OpenPrice)/(C.HighPrice - C.LowPrice)*100.0f > 50.0f)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads only the previous bar A and the current bar C. Both must rise, and C's low must be
        /// strictly above A's high.
        /// </summary>
        public static bool GapUp(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                // Only one earlier bar is reserved, so with startRecord 0 the smallest accepted
                // index is 1, and that index reads index 0 as A.
                if (startRecord <= int.MaxValue - 1)
                    startRecord += 1;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 1)
                    return false;

                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                A.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].HPrice.ToString()).ToString());
                C.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());

                // Example: A rises from 100 to 104 with a high of 105. A rising C with a low of
                // 105.5 passes, while a low of exactly 105 fails because the comparison is strict.
                if (A.OpenPrice < A.ClosePrice && C.OpenPrice < C.ClosePrice && A.HighPrice < C.LowPrice
                    )
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Looks for two falling bars D and A, then a current bar C whose high is no more than
        /// 0.001% above its open, whose close is no more than 0.001% below its open, and whose low
        /// is at least 0.35% below its close.
        /// </summary>
        public static bool DragonFlyDoji(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                D.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                D.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                C.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());
                C.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());

                // Each percentage term mixes float prices with double constants, so its right side
                // is computed in double. Example: if C opens and closes at 100, the high may be at
                // most 100.001 and the low must be at or below 99.65.
                if (D.OpenPrice > D.ClosePrice && A.OpenPrice > A.ClosePrice
                    && C.OpenPrice + (C.OpenPrice*0.001/100) >= C.HighPrice
                    && C.ClosePrice >= C.OpenPrice - (C.OpenPrice*0.001/100)
                    && C.ClosePrice - (C.ClosePrice*0.35/100) >= C.LowPrice
                    )
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Looks for a falling bar D, then a falling bar A that opened below D's open, then a
        /// current bar C that opens below A's close, closes below its own open, and has a high
        /// under A's open.
        /// </summary>
        public static bool GraveStoneDoji(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                D.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                D.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                C.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());
                C.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());

                // C must fall, yet its close may sit at most 0.025% below its open: with an open
                // of 100, the close must lie in [99.975, 100).
                if (D.OpenPrice > D.ClosePrice && D.OpenPrice > A.OpenPrice && A.OpenPrice > A.ClosePrice
                    && A.ClosePrice > C.OpenPrice && C.OpenPrice > C.ClosePrice && A.OpenPrice > C.HighPrice
                    && C.ClosePrice >= C.OpenPrice - (C.OpenPrice*0.025/100))
                {
                    // The low may be at most 0.025% below the close: with a close of 99.98 that
                    // bound is about 99.955.
                    if (C.LowPrice >= C.ClosePrice - (C.ClosePrice*0.025/100))
                    {
                        // The high must be at least 0.05% above the open, which is 100.05 for an
                        // open of 100, while the outer condition keeps it below A's open.
                        if (C.HighPrice >= C.OpenPrice + (C.OpenPrice*0.05/100))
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

        /// <summary>
        /// Uses D at indxOfCurrRecord - 3, A at - 2, B at - 1 and C at the current index. D and A
        /// fall. B's open equals its close and sits below A's close. C rises from an open above B's
        /// to a close inside A's body.
        /// </summary>
        public static bool MorningDojiStar(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 3)
                    startRecord += 3;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 3)
                    return false;

                D.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                B.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                D.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].CPrice.ToString()).ToString());
                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                B.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                A.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].HPrice.ToString()).ToString());
                C.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());

                A.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].LPrice.ToString()).ToString());
                C.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());

                // A's and C's highs and lows are read only for the body-to-range terms, and each
                // of those terms needs a body larger than half the range. Example: C rises from
                // 101 to 105 with a high of 106 and a low of 100, so 4 / 6 * 100 is about 66.7,
                // which is above 50.
                if (D.OpenPrice > D.ClosePrice && A.OpenPrice > A.ClosePrice && B.OpenPrice == B.ClosePrice && C.ClosePrice > C.OpenPrice && A.ClosePrice > B.OpenPrice
                    && C.ClosePrice > A.ClosePrice && A.OpenPrice > C.ClosePrice && C.OpenPrice > B.OpenPrice
                    && (A.OpenPrice - A.ClosePrice)/(A.HighPrice - A.LowPrice)*100.0f > 50.0f &&
                    (C.ClosePrice - C.OpenPrice)/(C.HighPrice - C.LowPrice)*100.0f > 50.0f)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same four bar slots as MorningDojiStar. D and A fall, and C rises to a close
        /// inside A's body. B's high must lie below both A's low and C's open.
        /// </summary>
        public static bool MorningStar(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 3)
                    startRecord += 3;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 3)
                    return false;

                D.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                B.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                C.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                D.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].CPrice.ToString()).ToString());
                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                B.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                C.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                B.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].HPrice.ToString()).ToString());
                A.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].LPrice.ToString()).ToString());

                // Example: A falls from 110 to 100 with a low of 99, B's high is 97, and C rises
                // from 98 to 105. 99 > 97 and 98 > 97, and 105 lies between 100 and 110, so the
                // result is true.
                if (D.OpenPrice > D.ClosePrice && A.OpenPrice > A.ClosePrice && C.ClosePrice > C.OpenPrice &&
                    A.LowPrice > B.HighPrice && C.OpenPrice > B.HighPrice &&
                    A.OpenPrice > C.ClosePrice && C.ClosePrice > A.ClosePrice
                    )
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Here A holds indxOfCurrRecord - 2, B holds - 1 and D holds the current bar, and C is not
        /// used.
        /// </summary>
        public static bool Hammer(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                if (startRecord <= int.MaxValue - 2)
                    startRecord += 2;

                if (indxOfCurrRecord < startRecord || dtTick.Count() < 2)
                    return false;

                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                B.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                A.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                D.OpenPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());

                A.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                B.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                D.ClosePrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());

                D.HighPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());
                D.LowPrice = Convert.ToSingle(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());

                // B must fall. The opens must step down from A to B to the current bar, and so
                // must the closes.
                if (B.OpenPrice > B.ClosePrice && A.OpenPrice > B.OpenPrice && A.ClosePrice > B.ClosePrice &&
                    B.OpenPrice > D.OpenPrice && B.ClosePrice > D.ClosePrice)
                {
                    // For a falling current bar, the distance from the close down to the low must
                    // exceed twice the distance from the close up to the high. Example: an open of
                    // 100, close of 98, high of 101 and low of 90 gives 8 > 6, so the result is
                    // true.
                    if (D.OpenPrice > D.ClosePrice && D.ClosePrice - D.LowPrice > (D.HighPrice - D.ClosePrice)*2.0f)
                        return true;
                    // A rising current bar gets the same test measured from the open instead of
                    // the close. A bar whose open equals its close matches neither branch and
                    // gives false.
                    if (D.OpenPrice < D.ClosePrice && D.OpenPrice - D.LowPrice > (D.HighPrice - D.OpenPrice)*2.0f)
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
