/*
 * Checks a list of price bars for fixed candlestick shapes, and each public method answers true or
 * false for the item at indxOfCurrRecord. Every method takes the same path: it pushes startRecord
 * forward by its lookback, copies open, close, high and low prices of the current and earlier
 * items into the four shared static fields, then evaluates one chain of && comparisons over them.
 * Which field stands for which item changes between methods, and each method loads every price it
 * tests first, so no result depends on an earlier call. Any exception while indexing or parsing is
 * caught and returned as false, the same answer as no match.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Holds no state beyond the four fields below; every method is static and receives the list
    /// and both positions as arguments.
    /// </summary>
    public static class Bearish
    {
        /// <summary>
        /// Scratch slots for one call's prices, shared by every method of the class. Roles are set
        /// per method: in most methods _ThirdCandle is the current item and _FourthCandle, when
        /// used, the oldest, but DragonFlyDoji and HangingMan put the current item in
        /// _FourthCandle. Only the price members a method assigns hold that call's values, and the
        /// rest keep whatever an earlier call left, so a test may only read members its own method
        /// loads.
        /// </summary>
        private static DataTick _FirstCandle;
        private static DataTick _SecondCandle;
        private static DataTick _ThirdCandle;
        private static DataTick _FourthCandle;

        /// <summary>
        /// Tests three items: _FourthCandle at indxOfCurrRecord - 2, _FirstCandle at - 1 and
        /// _ThirdCandle at the current index; _SecondCandle is not touched. Only open and close
        /// prices are compared, so highs and lows play no part here.
        /// </summary>
        public static bool EngulfForTheDay(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                // Raises startRecord by the two items looked back at, so the check below demands
                // indxOfCurrRecord >= startRecord + 2 and the oldest index read is never below
                // startRecord. With startRecord 0, index 2 is the first that can match and reads
                // items 0 to 2. When adding 2 would pass int.MaxValue the value is left as is
                // instead of wrapping to a negative number, which would let every index through.
                startRecord = startRecord > int.MaxValue - 2 ? startRecord : startRecord + 2;

                // The && stops before the count test when the index is too small. The count test
                // alone does not bound indxOfCurrRecord, and a negative startRecord lets negative
                // indexes through; either way List indexing throws ArgumentOutOfRangeException,
                // which the catch turns into false.
                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 2)
                {
                    _FourthCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FourthCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());


                    // Requires the two older items to fall (close below open), the current one to
                    // rise, the oldest open to sit below the previous open, and the current body
                    // to reach past the previous body on both sides: it opens under the previous
                    // close and closes over the previous open. Example, open/close in order:
                    // 100/95, 102/98, 97/104 pass every term; a current close of 101 fails because
                    // 102 < 101 is false.
                    if ((_FourthCandle.ClosePrice < _FourthCandle.OpenPrice) && (_FirstCandle.ClosePrice < _FirstCandle.OpenPrice) && (_ThirdCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_FourthCandle.OpenPrice < _FirstCandle.OpenPrice) && (_FirstCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_FirstCandle.ClosePrice > _ThirdCandle.OpenPrice))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {

                // Catches every exception, so an index out of range, a failed parse or a missing
                // item all yield false, indistinguishable from a pattern that did not match.
                return false;
            }
        }

        /// <summary>
        /// Same three items and index rule as EngulfForTheDay, adding the previous item's high and
        /// low and the current item's low.
        /// </summary>
        public static bool DarkCloudCoverForTheDay(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                startRecord = startRecord > int.MaxValue - 2 ? startRecord : startRecord + 2;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 2)
                {
                    _FourthCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FourthCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());
                    _FirstCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].HPrice.ToString()).ToString());
                    _FirstCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].LPrice.ToString()).ToString());
                    _ThirdCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());


                    // The oldest item falls. The previous item falls and its body must exceed half
                    // its high-to-low range. The current item rises, opens inside the previous
                    // body and closes above the previous high. Its low may sit at most 0.25% of
                    // its open below that open, a term computed in double because .25 and 100d are
                    // double. Example: 100/96; then open 105, close 101, high 106, low 100, ratio
                    // 4/6*100 = 66.7; then open 102, close 107, low 101.8 against a floor of 102 -
                    // 0.255 = 101.745: true. A high equal to the low makes the float ratio
                    // +infinity, not an exception.
                    if ((_FourthCandle.ClosePrice < _FourthCandle.OpenPrice) && (_FourthCandle.OpenPrice < _FirstCandle.OpenPrice) && (_FirstCandle.ClosePrice < _FirstCandle.OpenPrice) && (_ThirdCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_ThirdCandle.OpenPrice < _FirstCandle.OpenPrice) && (_FirstCandle.HighPrice < _ThirdCandle.ClosePrice) && (_FirstCandle.ClosePrice < _ThirdCandle.OpenPrice) && ((((_FirstCandle.OpenPrice - _FirstCandle.ClosePrice) / (_FirstCandle.HighPrice - _FirstCandle.LowPrice)) * 100f) > 50f) && (_ThirdCandle.LowPrice >= (_ThirdCandle.OpenPrice - (_ThirdCandle.OpenPrice * .25 / 100d))))
                    {
                        return true;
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
        /// Reads four items, _FourthCandle at indxOfCurrRecord - 3 through _ThirdCandle at the
        /// current index, with _FirstCandle and _SecondCandle between; only open and close prices
        /// enter the test.
        /// </summary>
        public static bool ThreeInsideDown(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                // Lookback is three, so with startRecord 0 the first index that can match is 3,
                // reading items 0 to 3; the guard keeps startRecord + 3 from overflowing.
                startRecord = startRecord > int.MaxValue - 3 ? startRecord : startRecord + 3;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 3)
                {
                    _FourthCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].OPrice.ToString()).ToString());
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _SecondCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FourthCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].CPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _SecondCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());
                    _FirstCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].HPrice.ToString()).ToString());
                    _SecondCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].HPrice.ToString()).ToString());
                    _FirstCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].LPrice.ToString()).ToString());
                    _SecondCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].LPrice.ToString()).ToString());


                    // _FourthCandle and _FirstCandle fall, _FirstCandle closing above
                    // _FourthCandle's close. _SecondCandle rises and its body wraps
                    // _FirstCandle's, opening under its close and closing over its open.
                    // _ThirdCandle rises but opens under both _SecondCandle's open and
                    // _FirstCandle's close, and closes under _SecondCandle's close and
                    // _FirstCandle's open. Example, open/close in order: 100/94, 100/96, 95/101,
                    // 94/99 passes every term.
                    if ((_FourthCandle.ClosePrice < _FourthCandle.OpenPrice) && (_FourthCandle.ClosePrice < _FirstCandle.ClosePrice) && (_FirstCandle.ClosePrice < _FirstCandle.OpenPrice) && (_SecondCandle.OpenPrice < _SecondCandle.ClosePrice) && (_ThirdCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_SecondCandle.OpenPrice < _FirstCandle.ClosePrice) && (_FirstCandle.OpenPrice < _SecondCandle.ClosePrice) && (_ThirdCandle.OpenPrice < _SecondCandle.OpenPrice) && (_ThirdCandle.OpenPrice < _FirstCandle.ClosePrice) && (_ThirdCandle.ClosePrice < _SecondCandle.ClosePrice) && (_FirstCandle.OpenPrice < _SecondCandle.ClosePrice) && (_ThirdCandle.ClosePrice < _FirstCandle.OpenPrice))
                    {
                        return true;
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
        /// Same four items, prices and body tests as ThreeInsideDown, plus a range test on the
        /// middle two items.
        /// </summary>
        public static bool ThreeOutSideDown(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                startRecord = startRecord > int.MaxValue - 3 ? startRecord : startRecord + 3;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 3)
                {
                    _FourthCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].OPrice.ToString()).ToString());
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _SecondCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FourthCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].CPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _SecondCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());
                    // These feed the range test: _SecondCandle's high must top _FirstCandle's high
                    // and its low must undercut _FirstCandle's low, so the later range encloses
                    // the earlier one. Example: highs 101 then 103 with lows 95 then 93 pass; a
                    // second high of 101 fails the strict <.
                    _FirstCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].HPrice.ToString()).ToString());
                    _SecondCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].HPrice.ToString()).ToString());
                    _FirstCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].LPrice.ToString()).ToString());
                    _SecondCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].LPrice.ToString()).ToString());


                    // The test on _FirstCandle.HighPrice against _SecondCandle.HighPrice and the test on the
                    // lows need the values loaded above; without them the fields would still hold
                    // another check's values.
                    if ((_FourthCandle.ClosePrice < _FourthCandle.OpenPrice) && (_FourthCandle.ClosePrice < _FirstCandle.ClosePrice) && (_FirstCandle.ClosePrice < _FirstCandle.OpenPrice) && (_SecondCandle.OpenPrice < _SecondCandle.ClosePrice) && (_ThirdCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_FirstCandle.ClosePrice > _SecondCandle.OpenPrice) && (_SecondCandle.OpenPrice > _ThirdCandle.OpenPrice) && (_FirstCandle.ClosePrice > _ThirdCandle.OpenPrice) && (_FirstCandle.HighPrice < _SecondCandle.HighPrice) && (_SecondCandle.LowPrice < _FirstCandle.LowPrice) && (_ThirdCandle.ClosePrice < _SecondCandle.ClosePrice) && (_FirstCandle.OpenPrice < _SecondCandle.ClosePrice) && (_ThirdCandle.ClosePrice < _FirstCandle.OpenPrice))
                    {
                        return true;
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
        /// Three items laid out as in EngulfForTheDay, with highs and lows loaded for the previous
        /// and current items.
        /// </summary>
        public static bool Harami(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                startRecord = startRecord > int.MaxValue - 2 ? startRecord : startRecord + 2;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 2)
                {
                    _FourthCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FourthCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());
                    _FirstCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].HPrice.ToString()).ToString());
                    _ThirdCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());
                    _FirstCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].LPrice.ToString()).ToString());
                    _ThirdCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());


                    // The oldest item falls and closes below the previous close. The previous item
                    // falls, and the current one rises with its body and its high-low range both
                    // strictly inside the previous item's. The last term compares two negative
                    // numbers: (close - open) of the falling item times 0.25 against (open -
                    // close) of the rising one, so the current body may be at most a quarter of
                    // the previous body. Example: previous 110/100 gives -2.5; current 102/104
                    // gives -2 and passes, while 102/106 gives -4 and fails.
                    if ((_FourthCandle.ClosePrice < _FourthCandle.OpenPrice) && (_FourthCandle.ClosePrice < _FirstCandle.ClosePrice) && (_FirstCandle.ClosePrice < _FirstCandle.OpenPrice) && (_ThirdCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_FirstCandle.ClosePrice < _ThirdCandle.OpenPrice) && (_ThirdCandle.ClosePrice < _FirstCandle.OpenPrice) && (_FirstCandle.LowPrice < _ThirdCandle.LowPrice) && (_ThirdCandle.HighPrice < _FirstCandle.HighPrice) && (((_FirstCandle.ClosePrice - _FirstCandle.OpenPrice) * 25f / 100f) <= (_ThirdCandle.OpenPrice - _ThirdCandle.ClosePrice)))
                    {
                        return true;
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
        /// Reads items at indxOfCurrRecord - 2, - 1 and the current index into _FirstCandle,
        /// _SecondCandle and _ThirdCandle; only open and close are used.
        /// </summary>
        public static bool ThreeBlackCrows(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                startRecord = startRecord > int.MaxValue - 2 ? startRecord : startRecord + 2;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 2)
                {
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _SecondCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _SecondCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());


                    // Requires all three items to close above their open, closes to step down from
                    // one item to the next, opens to step down likewise, and each item's close to
                    // sit above the open of the item before it. Example: 100/106, 98/104, 96/102
                    // passes; raising the last close to 104.5 fails, since 104 > 104.5 is false.
                    if ((_FirstCandle.ClosePrice > _FirstCandle.OpenPrice) && (_SecondCandle.ClosePrice > _SecondCandle.OpenPrice) && (_ThirdCandle.ClosePrice > _ThirdCandle.OpenPrice) && (_FirstCandle.ClosePrice > _SecondCandle.ClosePrice) && (_SecondCandle.ClosePrice > _ThirdCandle.ClosePrice) && (_ThirdCandle.ClosePrice > _SecondCandle.OpenPrice) && (_SecondCandle.ClosePrice > _FirstCandle.OpenPrice) && (_FirstCandle.OpenPrice > _SecondCandle.OpenPrice) && (_SecondCandle.OpenPrice > _ThirdCandle.OpenPrice))
                    {
                        return true;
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
        /// Three items from indxOfCurrRecord - 2 to the current one, each loaded with all four
        /// prices.
        /// </summary>
        public static bool AbandonedBaby(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                startRecord = startRecord > int.MaxValue - 2 ? startRecord : startRecord + 2;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 2)
                {
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _SecondCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _SecondCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());
                    _FirstCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].HPrice.ToString()).ToString());
                    _SecondCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].HPrice.ToString()).ToString());
                    _ThirdCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());
                    _FirstCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].LPrice.ToString()).ToString());
                    _SecondCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].LPrice.ToString()).ToString());
                    _ThirdCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());


                    // The first item falls and the current one rises. The middle item must open
                    // and close at exactly the same float, so any difference after parsing fails;
                    // its high must be above and its low below that price. Both outer items lie
                    // under the middle item's low: the first item's open and the current item's
                    // close. The current item's ratio (close - open) / (high - low) * 100 must top
                    // 50, so with open 90, close 96, high 97 and low 89 it is 6 / 8 * 100 = 75 and
                    // passes.
                    if ((_FirstCandle.ClosePrice < _FirstCandle.OpenPrice) && (_SecondCandle.ClosePrice == _SecondCandle.OpenPrice) && (_ThirdCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_SecondCandle.HighPrice > _SecondCandle.ClosePrice) && (_SecondCandle.OpenPrice > _SecondCandle.LowPrice) && (_FirstCandle.OpenPrice < _SecondCandle.LowPrice) && (_ThirdCandle.ClosePrice < _SecondCandle.LowPrice) && (((_FirstCandle.ClosePrice - _FirstCandle.OpenPrice) / (_FirstCandle.HighPrice - _FirstCandle.LowPrice)) * 100f > 50f) && (((_ThirdCandle.ClosePrice - _ThirdCandle.OpenPrice) / (_ThirdCandle.HighPrice - _ThirdCandle.LowPrice)) * 100f > 50f))
                    {
                        return true;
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
        /// Compares only the previous item (_FirstCandle) with the current one (_ThirdCandle).
        /// </summary>
        public static bool GapDown(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                // Lookback is one, so indxOfCurrRecord must be at least startRecord + 1 and item
                // indxOfCurrRecord - 1 is the only earlier item read.
                startRecord = startRecord > int.MaxValue - 1 ? startRecord : startRecord + 1;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 1)
                {
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());
                    _FirstCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].LPrice.ToString()).ToString());
                    _ThirdCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());


                    // Both items must close above their open, and the current high must sit
                    // strictly below the previous low, so the whole current range lies under the
                    // previous one. Example: a previous low of 100 with a current high of 99.5
                    // passes; a current high of 100 fails.
                    if ((_FirstCandle.ClosePrice > _FirstCandle.OpenPrice) && (_ThirdCandle.ClosePrice > _ThirdCandle.OpenPrice) && (_FirstCandle.LowPrice > _ThirdCandle.HighPrice))
                    {
                        return true;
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
        /// Here _FirstCandle is indxOfCurrRecord - 2, _ThirdCandle is - 1 and _FourthCandle is the
        /// current item, unlike the order used by most methods in this class.
        /// </summary>
        public static bool DragonFlyDoji(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                startRecord = startRecord > int.MaxValue - 2 ? startRecord : startRecord + 2;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 2)
                {
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _FourthCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _FourthCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());
                    _FourthCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());
                    _FourthCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());


                    // Both older items fall, the second closing and opening above the first; the
                    // current low must sit above the second item's open. Tolerances are written as
                    // price * p / 100 in double, so .2 is 0.2% and .1 is 0.1%. The current low
                    // must be within 0.2% of its high (a high of 1000 allows a low down to 998),
                    // the close may exceed the open by about 0.1% of the close, and the open must
                    // stand at least 0.2% of itself above the low.
                    if ((_FirstCandle.ClosePrice < _FirstCandle.OpenPrice) && (_ThirdCandle.ClosePrice < _ThirdCandle.OpenPrice) && (_ThirdCandle.ClosePrice > _FirstCandle.ClosePrice) && (_FirstCandle.OpenPrice < _ThirdCandle.OpenPrice) && (_ThirdCandle.OpenPrice < _FourthCandle.LowPrice) && (_FourthCandle.HighPrice - (_FourthCandle.HighPrice * .2 / 100) <= _FourthCandle.LowPrice) && (_FourthCandle.ClosePrice - (_FourthCandle.ClosePrice * .1 / 100) <= _FourthCandle.OpenPrice) && (_FourthCandle.OpenPrice - (_FourthCandle.OpenPrice * .2 / 100) >= _FourthCandle.LowPrice))
                    {
                        return true;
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
        /// Same three-item layout as EngulfForTheDay, loading high and low only for the current
        /// item.
        /// </summary>
        public static bool GraveStoneDoji(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                startRecord = startRecord > int.MaxValue - 2 ? startRecord : startRecord + 2;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 2)
                {
                    _FourthCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FourthCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());
                    _ThirdCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());
                    _ThirdCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());


                    // The two older items fall, the older closing below the newer close; the
                    // current item falls, closes above the previous open and has its high above
                    // the previous close. Percent terms use price * p / 100, so .025 is 0.025% and
                    // .05 is 0.05%: with a close of 2000 the high may reach 2000 + 1 = 2001, and
                    // the low must sit at least 0.025% of the open below that open.
                    if ((_FourthCandle.ClosePrice < _FourthCandle.OpenPrice) && (_FourthCandle.ClosePrice < _FirstCandle.ClosePrice) && (_FirstCandle.ClosePrice < _FirstCandle.OpenPrice) && (_FirstCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_ThirdCandle.ClosePrice < _ThirdCandle.OpenPrice) && (_FirstCandle.ClosePrice < _ThirdCandle.HighPrice) && (_ThirdCandle.OpenPrice <= _ThirdCandle.ClosePrice - (_ThirdCandle.ClosePrice * .025 / 100)) && (_ThirdCandle.LowPrice <= _ThirdCandle.OpenPrice - (_ThirdCandle.OpenPrice * .025 / 100)) && (_ThirdCandle.HighPrice <= _ThirdCandle.ClosePrice + (_ThirdCandle.ClosePrice * .05 / 100)))
                    {
                        return true;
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
        /// Reads four items, _FourthCandle at indxOfCurrRecord - 3 through _ThirdCandle at the
        /// current index, with open and close for all four and high and low for _FirstCandle and
        /// _ThirdCandle.
        /// </summary>
        public static bool EveningDojiStar(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                startRecord = startRecord > int.MaxValue - 3 ? startRecord : startRecord + 3;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 3)
                {
                    _FourthCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].OPrice.ToString()).ToString());
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _SecondCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FourthCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].CPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _SecondCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());
                    _FirstCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].HPrice.ToString()).ToString());
                    _ThirdCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());
                    _FirstCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].LPrice.ToString()).ToString());
                    _ThirdCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());


                    // The first term compares _FourthCandle.ClosePrice with itself using <, which is
                    // always false. Because && short-circuits on it, this method always returns
                    // false and the remaining terms are never evaluated.
                    if ((_FourthCandle.ClosePrice < _FourthCandle.ClosePrice) && (_FirstCandle.ClosePrice < _FirstCandle.OpenPrice) && (_SecondCandle.ClosePrice == _SecondCandle.OpenPrice) && (_ThirdCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_FirstCandle.OpenPrice < _SecondCandle.ClosePrice) && (_ThirdCandle.OpenPrice < _FirstCandle.OpenPrice) && (_FirstCandle.ClosePrice < _ThirdCandle.OpenPrice) && (_ThirdCandle.ClosePrice < _SecondCandle.ClosePrice) && ((((_FirstCandle.ClosePrice - _FirstCandle.OpenPrice) / (_FirstCandle.HighPrice - _FirstCandle.LowPrice)) * 100f) > 50f) && ((((_ThirdCandle.ClosePrice - _ThirdCandle.OpenPrice) / (_ThirdCandle.HighPrice - _ThirdCandle.LowPrice)) * 100f) > 50f))
                    {
                        return true;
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
        /// Four items laid out as in ThreeInsideDown, with open and close only.
        /// </summary>
        public static bool EveningStar(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                startRecord = startRecord > int.MaxValue - 3 ? startRecord : startRecord + 3;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 3)
                {
                    _FourthCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].OPrice.ToString()).ToString());
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _SecondCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _ThirdCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FourthCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 3].CPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _SecondCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _ThirdCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());


                    // _FourthCandle and _FirstCandle fall, _FourthCandle closing under
                    // _FirstCandle's open. _SecondCandle's open and close both sit above
                    // _FirstCandle's open and above _ThirdCandle's close. _ThirdCandle rises from
                    // an open above _FirstCandle's close to a close above _FirstCandle's open.
                    // Example: 100/95, 102/98, 106/107, 99/104 passes every term. _SecondCandle
                    // may rise or fall, since its own open and close are never compared.
                    if ((_FourthCandle.ClosePrice < _FourthCandle.OpenPrice) && (_FourthCandle.ClosePrice < _FirstCandle.OpenPrice) && (_FirstCandle.ClosePrice < _FirstCandle.OpenPrice) && (_ThirdCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_FirstCandle.OpenPrice < _SecondCandle.ClosePrice) && (_FirstCandle.OpenPrice < _SecondCandle.OpenPrice) && (_ThirdCandle.ClosePrice < _SecondCandle.ClosePrice) && (_ThirdCandle.ClosePrice < _SecondCandle.OpenPrice) && (_FirstCandle.OpenPrice < _ThirdCandle.ClosePrice) && (_FirstCandle.ClosePrice < _ThirdCandle.OpenPrice))
                    {
                        return true;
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
        /// Uses _FirstCandle for indxOfCurrRecord - 2, _SecondCandle for - 1 and _FourthCandle for
        /// the current item, whose high and low are also read.
        /// </summary>
        public static bool HangingMan(List<GraphDataItem> dtTick, int indxOfCurrRecord, int startRecord)
        {
            try
            {
                startRecord = startRecord > int.MaxValue - 2 ? startRecord : startRecord + 2;

                if (indxOfCurrRecord >= startRecord && dtTick.Count >= 2)
                {
                    _FirstCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].OPrice.ToString()).ToString());
                    _SecondCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].OPrice.ToString()).ToString());
                    _FourthCandle.OpenPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].OPrice.ToString()).ToString());
                    _FirstCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 2].CPrice.ToString()).ToString());
                    _SecondCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord - 1].CPrice.ToString()).ToString());
                    _FourthCandle.ClosePrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].CPrice.ToString()).ToString());
                    _FourthCandle.HighPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].HPrice.ToString()).ToString());
                    _FourthCandle.LowPrice = float.Parse(Convert.ToDouble(dtTick[indxOfCurrRecord].LPrice.ToString()).ToString());


                    // Both branches share five terms: the previous item falls, its open and close
                    // each top the matching price of the item before it, and the current open and
                    // close each top the previous ones. This branch takes a rising current item
                    // and needs open - low above twice (high - open), the lower shadow against the
                    // body plus upper shadow. Example: open 100, close 101, high 101.5, low 96
                    // gives 4 > 3.
                    if ((_SecondCandle.ClosePrice < _SecondCandle.OpenPrice) && (_FirstCandle.ClosePrice < _SecondCandle.ClosePrice) && (_FirstCandle.OpenPrice < _SecondCandle.OpenPrice) && (_SecondCandle.ClosePrice < _FourthCandle.ClosePrice) && (_SecondCandle.OpenPrice < _FourthCandle.OpenPrice) && (_FourthCandle.ClosePrice > _FourthCandle.OpenPrice) && (((_FourthCandle.OpenPrice - _FourthCandle.LowPrice) > ((_FourthCandle.HighPrice - _FourthCandle.OpenPrice) * 2f))))
                    {
                        return true;
                    }

                    // Same test for a falling current item, measured from its close, the bottom of
                    // its body. An item whose close equals its open fails both branches, because
                    // each demands a strict rise or fall.
                    if ((_SecondCandle.ClosePrice < _SecondCandle.OpenPrice) && (_FirstCandle.ClosePrice < _SecondCandle.ClosePrice) && (_FirstCandle.OpenPrice < _SecondCandle.OpenPrice) && (_SecondCandle.ClosePrice < _FourthCandle.ClosePrice) && (_SecondCandle.OpenPrice < _FourthCandle.OpenPrice) && (_FourthCandle.ClosePrice < _FourthCandle.OpenPrice) && ((((_FourthCandle.ClosePrice - _FourthCandle.LowPrice) > ((_FourthCandle.HighPrice - _FourthCandle.ClosePrice) * 2f)))))
                    {
                        return true;
                    }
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
