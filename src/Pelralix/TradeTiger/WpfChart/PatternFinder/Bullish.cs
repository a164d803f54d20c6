/*
 * Tests candlestick patterns on a list of chart bars, with one static predicate per pattern and no
 * state shared between calls. Each method takes the bar list, the index of the bar that would
 * complete the pattern and a startRecord floor. It reads the needed bars counting back from that
 * index and returns true only when all of the pattern's price comparisons hold. A bar counts as
 * rising when its close is above its open and as falling when its close is below its open. Too few
 * bars after startRecord gives false, and any exception is handed to AppExceptionHandler and also
 * gives false.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public static class Bullish
    {
        /// <summary>
        /// Bullish engulfing over bars index - 2, index - 1 and index. The first two bars fall,
        /// with the second closing below the first. The last bar rises, opening below the close of
        /// index - 1 and closing above its open. The earliest index tested is startRecord + 3.
        /// </summary>
        public static bool EngulfForTheDay(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                // When the index test is true, the || stops before objTick is read, so a null list
                // only reaches the catch when the index is large enough.
                if (indxOfCurrRecord < (startRecord + 3) || objTick.Count < 3) return false;
                var x1Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x2Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x3Open = objTick[indxOfCurrRecord].OPrice;
                var x3Close = objTick[indxOfCurrRecord].CPrice;

                // Example: the (open, close) bars (12, 11), (11.5, 10), (9.5, 12) pass, since 11 >
                // 10, 10 > 9.5 and 11.5 < 12.
                if (x1Open > x1Close && x2Open > x2Close && x3Close > x3Open && x1Close > x2Close && x2Close > x3Open && x2Open < x3Close)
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
            #endregion Try-Catch

        }
        /// <summary>
        /// Piercing line over bars index - 2 to index: two falling bars, then a rising bar. The
        /// rising bar opens below the low of index - 1 and closes inside the body of index - 1,
        /// above its close and below its open. The guard keeps index - 2 at or after startRecord.
        /// </summary>
        public static bool PiercingLineForTheDay(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 2) || objTick.Count < 2)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x2Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x2Low = objTick[indxOfCurrRecord - 1].LPrice;
                var x3Open = objTick[indxOfCurrRecord].OPrice;
                var x3Close = objTick[indxOfCurrRecord].CPrice;

                // The last test needs the body of index - 1 to be at least 0.5% of its close. A
                // close of 100 needs an open of 100.5 or more, so very small falling bars do not
                // qualify.
                if (x1Open > x1Close &&
                    x2Open > x2Close &&
                    x2Low > x3Open &&
                    x3Close > x3Open &&
                    x2Open > x3Close &&
                    x3Close > x2Close &&
                    x2Open >= x2Close + ((x2Close * 0.5) / 100))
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
            #endregion Try-Catch
        }
        /// <summary>
        /// Three inside up over four bars, index - 3 to index. Two falling bars come first, the
        /// second closing lower. Next is a rising bar whose open and close lie strictly inside the
        /// body of index - 2, then a rising bar that opens and closes above the open and close of
        /// index - 1. The guard keeps index - 3 at or after startRecord.
        /// </summary>
        public static bool ThreeInsideUp(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 3) || objTick.Count < 3)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 3].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 3].CPrice;
                var x2Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x3Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x3Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x4Open = objTick[indxOfCurrRecord].OPrice;
                var x4Close = objTick[indxOfCurrRecord].CPrice;

                // The last two tests also need the final close above the open of index - 2 and the
                // final open above the close of index - 2. Example: the (open, close) bars (20,
                // 18), (18, 15), (16, 17), (17.5, 19) pass.
                if (x1Open > x1Close &&
                    x1Close > x2Close &&
                    x2Open > x2Close &&
                    x3Close > x3Open &&
                    x4Close > x4Open &&
                    x2Open > x3Close &&
                    x3Open > x2Close &&
                    x3Close < x4Close &&
                    x3Open < x4Open &&
                    x2Open < x4Close &&
                    x2Close < x4Open)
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
            #endregion Try-Catch
        }
        /// <summary>
        /// Three outside up over index - 3 to index. Two falling bars come first, the second
        /// closing lower. Next is a rising bar that opens below the close of index - 2 and closes
        /// above its open. The last rising bar opens above both the open of index - 1 and the close
        /// of index - 2. It closes above both the close of index - 1 and the open of index - 2.
        /// </summary>
        public static bool ThreeOutSideUp(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 3) || objTick.Count < 3)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 3].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 3].CPrice;
                var x2Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x3Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x3Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x4Open = objTick[indxOfCurrRecord].OPrice;
                var x4Close = objTick[indxOfCurrRecord].CPrice;

                // Example: the (open, close) bars (20, 18), (18, 16), (15, 19), (17, 21) pass.
                // Here 15 < 16 and 19 > 18 cover the second body, and the last bar opens at 17
                // above 15 and 16 and closes at 21 above 19 and 18.
                if (x1Open > x1Close &&
                    x1Close > x2Close &&
                    x2Open > x2Close &&
                    x3Close > x3Open &&
                    x4Close > x4Open &&
                    x2Open < x3Close &&
                    x2Close > x3Open &&
                    x3Close < x4Close &&
                    x2Open < x4Close &&
                    x4Open > x3Open &&
                    x2Close > x3Open &&
                    x4Open > x2Close)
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
            #endregion Try-Catch
        }
        /// <summary>
        /// Bullish harami over index - 2 to index: two falling bars, the second opening below the
        /// first's open, then a rising bar. The rising body sits strictly inside the body of index
        /// - 1, and its high and low sit strictly inside that bar's high-low range. The guard keeps
        /// index - 2 at or after startRecord.
        /// </summary>
        public static bool Harami(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 2) || objTick.Count < 2)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x2Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x2High = objTick[indxOfCurrRecord - 1].HPrice;
                var x2Low = objTick[indxOfCurrRecord - 1].LPrice;
                var x3Open = objTick[indxOfCurrRecord].OPrice;
                var x3Close = objTick[indxOfCurrRecord].CPrice;
                var x3High = objTick[indxOfCurrRecord].HPrice;
                var x3Low = objTick[indxOfCurrRecord].LPrice;

                // The final test needs the rising body to be at least a quarter of the previous
                // body. A previous body of 8 gives (8 * 25) / 100 = 2, so a body of 2 or more
                // passes.
                if (x1Open > x1Close &&
                    x1Open > x2Open &&
                    x2Open > x2Close &&
                    x3Close > x3Open &&
                    x2Open > x3Close &&
                    x3Open > x2Close &&
                    x2High > x3High &&
                    x3Low > x2Low &&
                    ((x2Open - x2Close) * 25) / 100 <= (x3Close - x3Open))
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
            #endregion Try-Catch
        }
        /// <summary>
        /// Three white soldiers over index - 2 to index: three rising bars. Each opens above the
        /// previous open but below the previous close, and each closes above the previous close.
        /// Example: the (open, close) bars (10, 12), (11, 13), (12, 14) pass.
        /// </summary>
        public static bool ThreeWhiteSoldiers(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 2) || objTick.Count < 2)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x2Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x3Open = objTick[indxOfCurrRecord].OPrice;
                var x3Close = objTick[indxOfCurrRecord].CPrice;

                if (x1Open < x1Close &&
                    x2Open < x2Close &&
                    x3Open < x3Close &&
                    x1Open < x2Open &&
                    x2Open < x3Open &&
                    x3Open < x2Close &&
                    x2Open < x1Close &&
                    x1Close < x2Close &&
                    x2Close < x3Close)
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
            #endregion Try-Catch
        }
        /// <summary>
        /// Abandoned baby over index - 2 to index: a falling bar, a middle bar whose open and close
        /// are exactly equal with its high above and low below them, then a rising bar. The close
        /// of index - 2 and the open of index both lie above the middle bar's high. Because ==
        /// compares doubles exactly, a middle open and close that differ by any amount fail.
        /// </summary>
        public static bool AbandonedBaby(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 2) || objTick.Count < 2)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x1High = objTick[indxOfCurrRecord - 2].HPrice;
                var x1Low = objTick[indxOfCurrRecord - 2].LPrice;
                var x2Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x2High = objTick[indxOfCurrRecord - 1].HPrice;
                var x2Low = objTick[indxOfCurrRecord - 1].LPrice;
                var x3Open = objTick[indxOfCurrRecord].OPrice;
                var x3Close = objTick[indxOfCurrRecord].CPrice;
                var x3High = objTick[indxOfCurrRecord].HPrice;
                var x3Low = objTick[indxOfCurrRecord].LPrice;

                // The ratios are body as a percentage of range. Example: a body of 6 over a range
                // of 10 gives 60, which passes. If a bar's high equals its low, the division gives
                // Infinity or NaN and no exception is raised.
                if (x1Open > x1Close && x2Open == x2Close && x3Close > x3Open &&
                    x2High > x2Open && x2Close > x2Low && x1Close > x2High &&
                    x3Open > x2High && ((x1Open - x1Close) / (x1High - x1Low) * 100) > 50 && ((x3Close - x3Open) / (x3High - x3Low) * 100) > 50)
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
            #endregion Try-Catch
        }
        /// <summary>
        /// Gap up over two bars: both rise, and the low of index is strictly above the high of
        /// index - 1. For example, a previous high of 105 and a current low of 106 pass. It applies
        /// the same comparisons as BullishGapUp.GapUpForTheDay but takes the list and the floor as
        /// arguments.
        /// </summary>
        public static bool GapUp(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 1) || objTick.Count < 1)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x1High = objTick[indxOfCurrRecord - 1].HPrice;
                var x2Open = objTick[indxOfCurrRecord].OPrice;
                var x2Close = objTick[indxOfCurrRecord].CPrice;
                var x2Low = objTick[indxOfCurrRecord].LPrice;

                if (x1Open < x1Close && x2Open < x2Close && x1High < x2Low)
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
            #endregion Try-Catch
        }
        /// <summary>
        /// Dragonfly doji: bars index - 2 and index - 1 fall. Bar index has a high no more than
        /// 0.001% above its open and a close no more than 0.001% below its open. Its low must be at
        /// least 0.35% below its close.
        /// </summary>
        public static bool DragonFlyDoji(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 2) || objTick.Count < 2)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x2Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x3Open = objTick[indxOfCurrRecord].OPrice;
                var x3Close = objTick[indxOfCurrRecord].CPrice;
                var x3High = objTick[indxOfCurrRecord].HPrice;
                var x3Low = objTick[indxOfCurrRecord].LPrice;

                // Example with an open of 1000: the tolerance is 1000 * 0.001 / 100 = 0.01, so the
                // high must be at most 1000.01 and the close at least 999.99. With a close of
                // 1000, the low must be at most 996.5.
                if (x1Open > x1Close && x2Open > x2Close &&
                    x3Open + ((x3Open * 0.001) / 100) >= x3High &&
                    x3Close >= x3Open - ((x3Open * 0.001) / 100) &&
                    x3Close - ((x3Close * 0.350) / 100) >= x3Low)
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
            #endregion Try-Catch
        }
        /// <summary>
        /// Gravestone doji: a falling bar, then a second falling bar that opens below the first's
        /// open. Then comes a bar that opens below the second bar's close, with a high below the
        /// open of index - 1. That bar closes strictly below its own open but within 0.025% of it,
        /// has a low within 0.025% under its close, and has a high at least 0.05% above its open.
        /// </summary>
        public static bool GraveStoneDoji(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 2) || objTick.Count < 2)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x2Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x3Open = objTick[indxOfCurrRecord].OPrice;
                var x3Close = objTick[indxOfCurrRecord].CPrice;
                var x3High = objTick[indxOfCurrRecord].HPrice;
                var x3Low = objTick[indxOfCurrRecord].LPrice;

                // Example with an open of 1000: the close must be at least 999.75 and below 1000.
                // The low may sit at most about 0.25 under that close, and the high must be at
                // least 1000.5.
                if (x1Open > x1Close && x1Open > x2Open && x2Open > x2Close && x2Close > x3Open && x3Open > x3Close &&
                    x2Open > x3High && x3Close >= x3Open - ((x3Open * 0.025) / 100) &&
                    x3Low >= x3Close - ((x3Close * 0.025) / 100) &&
                    x3High >= x3Open + ((x3Open * 0.050) / 100))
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
            #endregion Try-Catch
        }
        /// <summary>
        /// Morning doji star: x1Open comes from index - 3, while both the x2 values and the doji
        /// values come from the bar at index - 1, so the bar at index - 2 is not read. Bar index
        /// must rise, close above x2Close but below x2Open, and open above dojiOpen. The bodies of
        /// index and index - 1 must each exceed half their high-low range.
        /// </summary>
        public static bool MorningDojiStar(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 3) || objTick.Count < 3)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 3].OPrice;
                var x2Open = objTick[indxOfCurrRecord - 1].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 1].CPrice;
                var x2High = objTick[indxOfCurrRecord - 1].HPrice;
                var x2Low = objTick[indxOfCurrRecord - 1].LPrice;
                var dojiOpen = objTick[indxOfCurrRecord - 1].OPrice;
                var dojiClose = objTick[indxOfCurrRecord - 1].CPrice;
                var x3Open = objTick[indxOfCurrRecord].OPrice;
                var x3Close = objTick[indxOfCurrRecord].CPrice;
                var x3High = objTick[indxOfCurrRecord].HPrice;
                var x3Low = objTick[indxOfCurrRecord].LPrice;
                // As in AbandonedBaby, a bar whose high equals its low makes its ratio Infinity or
                // NaN rather than raising an exception.
                if (x1Open > x2Open && x2Open > x2Close && dojiOpen == dojiClose && x3Close > x3Open &&
                    x2Close > dojiOpen && x3Close > x2Close && x2Open > x3Close && x3Open > dojiOpen &&
                    ((x2Open - x2Close) / (x2High - x2Low)) * 100 > 50 &&
                    ((x3Close - x3Open) / (x3High - x3Low)) * 100 > 50)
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
            #endregion Try-Catch
        }
        /// <summary>
        /// The x1 values come from index - 3 and the x2 values from index - 2; x2High is the high
        /// of the star at index - 1, as in BullishMorningStar.
        /// </summary>
        public static bool MorningStar(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                // The guard keeps index - 3, the earliest bar read, at or after startRecord.
                if (indxOfCurrRecord < (startRecord + 3) || objTick.Count < 3)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 3].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 3].CPrice;
                var x2Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x2Low = objTick[indxOfCurrRecord - 2].LPrice;
                var x2High = objTick[indxOfCurrRecord - 1].HPrice;
                var x3Open = objTick[indxOfCurrRecord].OPrice;
                var x3Close = objTick[indxOfCurrRecord].CPrice;

                // The low of index - 2 and the current open must sit above the star's high.
                if (x1Open > x1Close && x2Open > x2Close && x3Close > x3Open &&
                    x2Low > x2High && x3Open > x2High && x2Open > x3Close && x3Close > x2Close)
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
            #endregion Try-Catch
        }
        /// <summary>
        /// Hammer test: the x1 and x2 values all come from index - 2, and the bar at index - 1 is
        /// not read. The outer test needs bar index to fall, with its open and close below x2Open
        /// and x2Close and above x1Open and x1Close. The inner tests then measure the shadows of
        /// index - 2.
        /// </summary>
        public static bool Hammer(List<GraphDataItem> objTick, int indxOfCurrRecord, int startRecord)
        {
            #region Try-Catch

            try
            {
                if (indxOfCurrRecord < (startRecord + 2) || objTick.Count < 2)
                    return false;

                var x1Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x1Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x1High = objTick[indxOfCurrRecord - 2].HPrice;
                var x1Low = objTick[indxOfCurrRecord - 2].LPrice;
                var x2Open = objTick[indxOfCurrRecord - 2].OPrice;
                var x2Close = objTick[indxOfCurrRecord - 2].CPrice;
                var x3Open = objTick[indxOfCurrRecord].OPrice;
                var x3Close = objTick[indxOfCurrRecord].CPrice;

                if (x3Open > x3Close && x2Open > x3Open && x2Close > x3Close && x3Open > x1Open && x3Close > x1Close)
                {
                    // For a falling bar, the distance from the close down to the low must be more
                    // than twice the distance from the close up to the high. For example, close
                    // 100, low 94 and high 102 gives 6 > 4. For a rising bar, the same is measured
                    // from the open.
                    if (x1Open > x1Close && x1Close - x1Low > (x1High - x1Close) * 2)
                    {
                        return true;
                    }
                    if (x1Open < x1Close && x1Open - x1Low > (x1High - x1Open) * 2)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                AppExceptionHandler.HandleException(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                return false;
            }
            #endregion Try-Catch
        }
    }
}
