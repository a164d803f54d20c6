/*
 * Rolls rows of price bars up into coarser OHLC bars and computes per-column value ranges for
 * charting. GenerateDerivedDataTable groups intraday rows either against interval ends counted
 * from a start time or by whole-interval slots of TIME. GenerateDerivedDataTable_DailyCharts
 * groups rows by week, month, quarter, half-year or year parsed from DATESTR. Both keep one
 * running bar (first OPEN, summed VOLUME, lowest LOW, highest HIGH, last CLOSE), append it to
 * DestTable when the group changes, and append the final bar after the loop. Each row is compared
 * only with the previous row or the current interval, so input order decides the grouping.
 * calcMinMax fills the MinMax entries of a Hashtable over a row range, using -9999 to mean no
 * value.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;

namespace Pelralix.TradeTiger.Chart
{
    public class GenerateOHLC
    {
        public GenerateOHLC()
        {
        }

        /// <summary>
        /// Builds bars of timeInterval*60 TIME units and appends them to DestTable by position as
        /// DATE, TICKER, TIME, VOLUME, OPEN, LOW, HIGH, CLOSE. With isAdjustMArketHours, interval
        /// ends are anchored at startTime and restart on each new date. Otherwise rows share a bar
        /// when they have the same DATE and the same floor(TIME / width). The last bar is always
        /// appended after the loop, so an empty Rows array still adds one row of zeros with an
        /// empty ticker.
        /// </summary>
        public static DataTable GenerateDerivedDataTable(DataRow[] Rows, ref DataTable DestTable, float timeInterval, bool isAdjustMArketHours, int startTime)
        {
            DataRow lastRow = null;
            int count = 0;
            string ticker = string.Empty;
            float volume = 0f;
            float open = 0f;
            float low = 0f;
            float high = 0f;
            float close = 0f;
            long time = 0L;
            long date = 0L;
            // Worked example: with startTime 33300 and timeInterval 5, the first bar ends at
            // 33600, and rows with TIME below 33600 on the current date are merged.
            long intervalEnd = Convert.ToInt64(startTime + timeInterval * 60f);
            long currentDate = 0L;
            if (isAdjustMArketHours)
            {
                // count is incremented by the loop header on every pass, including after the
                // continue below. Resetting count to 0 in the else branch therefore makes it 1 for
                // the next row, which then takes the min/max merge path.
                for (int i = 0; i < Rows.Length; i++, count++)
                {
                    DataRow dataRow = Rows[i];
                    time = Convert.ToInt64(dataRow["TIME"]);
                    date = Convert.ToInt64(dataRow["DATE"]);
                    if (currentDate == 0L)
                    {
                        currentDate = date;
                    }
                    // A row belongs to the running bar only while it is before the current
                    // interval end and on the same date. A first row already past intervalEnd
                    // falls into the else branch with count 0, so it only seeds the bar.
                    if (time < intervalEnd && date == currentDate)
                    {
                        ticker = Convert.ToString(dataRow["TICKER"]);
                        volume += Convert.ToSingle(Convert.ToString(dataRow["VOLUME"]));
                        if (count == 0)
                        {
                            open = Convert.ToSingle(Convert.ToString(dataRow["OPEN"]));
                            high = Convert.ToSingle(Convert.ToString(dataRow["HIGH"]));
                            low = Convert.ToSingle(Convert.ToString(dataRow["LOW"]));
                        }
                        else
                        {
                            low = Convert.ToSingle(Convert.ToString(GenerateOHLC.MaxSmallerValue(low, dataRow["LOW"])));
                            high = Convert.ToSingle(Convert.ToString(GenerateOHLC.MinGreaterValue(high, dataRow["HIGH"])));
                        }
                        close = Convert.ToSingle(Convert.ToString(dataRow["CLOSE"]));
                    }
                    else
                    {
                        // The bar is flushed using the TIME of the row that closed it, not the
                        // TIME of the bar's own rows.
                        if (count > 0)
                        {
                            DestTable.Rows.Add(new object[] { currentDate, ticker, time, volume, open, low, high, close });
                        }
                        // The closing row's values seed the next bar here, so it is not merged a
                        // second time.
                        count = 0;
                        ticker = Convert.ToString(dataRow["TICKER"]);
                        open = Convert.ToSingle(Convert.ToString(dataRow["OPEN"]));
                        high = Convert.ToSingle(Convert.ToString(dataRow["HIGH"]));
                        low = Convert.ToSingle(Convert.ToString(dataRow["LOW"]));
                        volume = Convert.ToSingle(Convert.ToString(dataRow["VOLUME"]));
                        close = Convert.ToSingle(Convert.ToString(dataRow["CLOSE"]));
                        // On a new date the interval end goes back to the first interval after
                        // startTime and is not advanced past this row, so later rows are compared
                        // against that first end.
                        if (date != currentDate)
                        {
                            currentDate = date;
                            intervalEnd = Convert.ToInt64(startTime + timeInterval * 60f);
                            continue;
                        }
                        // Advances the interval end in whole steps until it passes this row.
                        // Example: end 33600, width 300, row TIME 33950 gives 33900 and then
                        // 34200.
                        while (time >= intervalEnd)
                        {
                            intervalEnd = Convert.ToInt64(intervalEnd + timeInterval * 60f);
                        }
                    }
                }
            }
            else
            {
                foreach (DataRow dataRow in Rows)
                {
                    // Rows with a null TIME are skipped without becoming lastRow, so the next row
                    // is compared with the last valid one.
                    if (lastRow != null)
                    {
                        if (lastRow["TIME"] == DBNull.Value)
                        {
                            continue;
                        }
                        if (dataRow["TIME"] == DBNull.Value)
                        {
                            continue;
                        }
                        if (!GenerateOHLC.isMatch(lastRow["TIME"], dataRow["TIME"], Convert.ToInt64(lastRow["DATE"]), Convert.ToInt64(dataRow["DATE"]), timeInterval))
                        {
                            // Flushes the finished bar with the DATE and TIME of its last row,
                            // then zeroes every accumulator so the summed volume starts fresh.
                            DestTable.Rows.Add(new object[] { date, ticker, time, volume, open, low, high, close });
                            count = 0;
                            ticker = "";
                            time = 0L;
                            date = 0L;
                            float reset = 0f;
                            close = reset;
                            high = reset;
                            low = reset;
                            open = reset;
                            volume = reset;
                        }
                    }
                    count++;
                    ticker = Convert.ToString(dataRow["TICKER"]);
                    time = Convert.ToInt64(dataRow["TIME"]);
                    date = Convert.ToInt64(dataRow["DATE"]);
                    volume += Convert.ToSingle(Convert.ToString(dataRow["VOLUME"]));
                    // The first row of a bar sets OPEN, LOW and HIGH directly. Later rows merge
                    // through the comparison helpers, which need the running float and the cell to
                    // be the same comparable type.
                    if (count == 1)
                    {
                        open = Convert.ToSingle(Convert.ToString(dataRow["OPEN"]));
                    }
                    low = Convert.ToSingle(Convert.ToString(count == 1 ? dataRow["LOW"] : GenerateOHLC.MaxSmallerValue(low, dataRow["LOW"])));
                    if (count == 1)
                    {
                        high = Convert.ToSingle(Convert.ToString(dataRow["HIGH"]));
                    }
                    else
                    {
                        high = Convert.ToSingle(Convert.ToString(GenerateOHLC.MinGreaterValue(high, dataRow["HIGH"])));
                    }
                    close = Convert.ToSingle(Convert.ToString(dataRow["CLOSE"]));
                    lastRow = dataRow;
                }
            }
            // Appends the bar still open when the loop ends, carrying the last row's date and
            // time.
            DestTable.Rows.Add(new object[] { date, ticker, time, volume, open, low, high, close });
            return DestTable;
        }

        /// <summary>
        /// Clears DestTable, then groups consecutive rows whose DATESTR values fall in the same
        /// Graphperiod_type period. Each group becomes one row written by position as date, null,
        /// date, VOLUME, OPEN, LOW, HIGH, CLOSE, where date is the DATE of the group's last row.
        /// </summary>
        public static DataTable GenerateDerivedDataTable_DailyCharts(DataRow[] Rows, ref DataTable DestTable, WinFormChartConstant.GraphIntervalType Graphperiod_type)
        {
            DataRow lastRow = null;
            int count = 0;
            float volume = 0f;
            float open = 0f;
            float low = 0f;
            float high = 0f;
            float close = 0f;
            long date = 0L;
            DestTable.Clear();
            foreach (DataRow dataRow in Rows)
            {
                // A row with a null DATE is skipped and does not replace lastRow.
                if (lastRow != null)
                {
                    if (lastRow["DATE"] == DBNull.Value)
                    {
                        continue;
                    }
                    if (dataRow["DATE"] == DBNull.Value)
                    {
                        continue;
                    }
                    if (!GenerateOHLC.isMatch(lastRow["DATESTR"], dataRow["DATESTR"], Graphperiod_type))
                    {
                        DestTable.Rows.Add(new object[] { date, null, date, volume, open, low, high, close });
                        count = 0;
                        float reset = 0f;
                        close = reset;
                        high = reset;
                        low = reset;
                        open = reset;
                        volume = reset;
                        date = 0L;
                    }
                }
                count++;
                date = Convert.ToInt64(dataRow["DATE"]);
                volume += Convert.ToSingle(Convert.ToString(dataRow["VOLUME"]));
                if (count == 1)
                {
                    open = Convert.ToSingle(Convert.ToString(dataRow["OPEN"]));
                }
                low = Convert.ToSingle(Convert.ToString(count == 1 ? dataRow["LOW"] : GenerateOHLC.MaxSmallerValue(low, dataRow["LOW"])));
                if (count == 1)
                {
                    high = Convert.ToSingle(Convert.ToString(dataRow["HIGH"]));
                }
                else
                {
                    high = Convert.ToSingle(Convert.ToString(GenerateOHLC.MinGreaterValue(high, dataRow["HIGH"])));
                }
                close = Convert.ToSingle(Convert.ToString(dataRow["CLOSE"]));
                lastRow = dataRow;
            }
            // The group still open after the loop is appended even when Rows is empty, giving one
            // row of zeros.
            DestTable.Rows.Add(new object[] { date, null, date, volume, open, low, high, close });
            return DestTable;
        }

        /// <summary>
        /// Updates, in place, the MIN and MAX of each MinMax stored in ht, keyed by column name,
        /// over the rows startRecord through endRecord of SourceTable. Any exception, including an
        /// index past the table's end, ends the work silently. Entries already updated keep their
        /// new values and the rest keep their old ones.
        /// </summary>
        public static void calcMinMax(ref DataTable SourceTable, ref Hashtable ht, int startRecord, int endRecord)
        {
            try
            {
                IEnumerator enumerator = ht.Keys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string column = Convert.ToString(enumerator.Current);
                    // Keys of type GraphType, empty names and names that are not columns are left
                    // untouched in this seeding pass.
                    if (column.Length == 0 || enumerator.Current is WinFormChartConstant.GraphType || !SourceTable.Columns.Contains(column))
                    {
                        continue;
                    }
                    MinMax item = (MinMax)ht[enumerator.Current];
                    // Seeds from the later of startRecord and the entry's StartIndex. Example:
                    // startRecord 10 and StartIndex 25 seed from row 25.
                    int num = (startRecord >= item.StartIndex ? startRecord : item.StartIndex);
                    // An entry that starts after the range, or whose seed cell is null, is set to
                    // the -9999 no-value marker.
                    if (item.StartIndex > endRecord || SourceTable.Rows[num][column] == DBNull.Value)
                    {
                        item.MAX = -9999f;
                        item.MIN = -9999f;
                    }
                    else
                    {
                        item.MAX = Convert.ToSingle(Convert.ToString(SourceTable.Rows[num][column]));
                        item.MIN = Convert.ToSingle(Convert.ToString(SourceTable.Rows[num][column]));
                    }
                }
                // The widening pass covers every row from startRecord, whatever the entry's
                // StartIndex. It re-checks column existence because this loop skips only missing,
                // empty or null cells.
                for (int i = startRecord; i <= endRecord; i++)
                {
                    enumerator = ht.Keys.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        string column = Convert.ToString(enumerator.Current);
                        if (!SourceTable.Columns.Contains(column) || column.Length == 0 || SourceTable.Rows[i][column] == DBNull.Value)
                        {
                            continue;
                        }
                        object value = Convert.ToSingle(Convert.ToString(SourceTable.Rows[i][column]));
                        // Cells holding the -9999 marker are treated as missing and leave the
                        // range unchanged.
                        if (Convert.ToSingle(Convert.ToString(value)) == -9999f)
                        {
                            continue;
                        }
                        MinMax item = (MinMax)ht[enumerator.Current];
                        // MinGreaterValue returns the larger value and MaxSmallerValue the
                        // smaller, so MAX only grows and MIN only shrinks.
                        item.MAX = (float)GenerateOHLC.MinGreaterValue(item.MAX, value);
                        item.MIN = (float)GenerateOHLC.MaxSmallerValue(item.MIN, value);
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Two times share a bar only on the same date and in the same slot floor(time /
        /// (interval*60)).
        /// </summary>
        private static bool isMatch(object val1, object val2, long t1Date, long t2Date, float timeIntrval)
        {
            if (t1Date != t2Date)
            {
                return false;
            }
            // Example: with interval 5 the width is 300, so 33000 and 33299 are both in slot 110,
            // while 33300 is in slot 111.
            double slot1 = Math.Floor(Convert.ToDouble(val1) / (timeIntrval * 60d));
            double slot2 = Math.Floor(Convert.ToDouble(val2) / (timeIntrval * 60d));
            return slot1 == slot2;
        }

        /// <summary>
        /// Parses both values as fixed-position day, month and year text (characters 0-1, 3-4 and
        /// 6-9), builds dates, and reports whether they fall in the same period of graphType.
        /// </summary>
        private static bool isMatch(object val1, object val2, WinFormChartConstant.GraphIntervalType graphType)
        {
            bool flag;
            try
            {
                int month1 = Convert.ToInt32(Convert.ToString(val1).Substring(3, 2));
                int month2 = Convert.ToInt32(Convert.ToString(val2).Substring(3, 2));
                int year1 = Convert.ToInt32(Convert.ToString(val1).Substring(6, 4));
                int year2 = Convert.ToInt32(Convert.ToString(val2).Substring(6, 4));
                DateTime dateTime = new DateTime(year1, month1, Convert.ToInt32(Convert.ToString(val1).Substring(0, 2)));
                DateTime dateTime1 = new DateTime(year2, month2, Convert.ToInt32(Convert.ToString(val2).Substring(0, 2)));
                CultureInfo currentCulture = CultureInfo.CurrentCulture;
                switch (graphType)
                {
                    case WinFormChartConstant.GraphIntervalType.WEEKLY:
                        {
                            // Weeks use the current culture's calendar week rule and first day of
                            // week. Dates in different years never match, even inside one calendar
                            // week.
                            int week1 = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dateTime, currentCulture.DateTimeFormat.CalendarWeekRule, currentCulture.DateTimeFormat.FirstDayOfWeek);
                            int week2 = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dateTime1, currentCulture.DateTimeFormat.CalendarWeekRule, currentCulture.DateTimeFormat.FirstDayOfWeek);
                            if (year1 != year2)
                            {
                                flag = false;
                            }
                            else
                            {
                                flag = week1 == week2;
                            }
                            break;
                        }
                    case WinFormChartConstant.GraphIntervalType.MONTHLY:
                        {
                            if (year1 != year2)
                            {
                                flag = false;
                            }
                            else
                            {
                                flag = month1 == month2;
                            }
                            break;
                        }
                    case WinFormChartConstant.GraphIntervalType.QUARTERLY:
                        {
                            if (year1 != year2)
                            {
                                flag = false;
                            }
                            else
                            {
                                // Months 1-3 give quarter 0 and 4-6 give quarter 1. For example,
                                // May gives floor(4/3) = 1.
                                double quarter1 = Math.Floor((double)(month1 - 1) / 3d);
                                double quarter2 = Math.Floor((double)(month2 - 1) / 3d);
                                flag = quarter1 == quarter2;
                            }
                            break;
                        }
                    case WinFormChartConstant.GraphIntervalType.HALFYEARLY:
                        {
                            if (year1 != year2)
                            {
                                flag = false;
                            }
                            else
                            {
                                // Months 1-6 give half 0 and months 7-12 give half 1.
                                double half1 = Math.Floor((double)(month1 - 1) / 6d);
                                double half2 = Math.Floor((double)(month2 - 1) / 6d);
                                flag = half1 == half2;
                            }
                            break;
                        }
                    case WinFormChartConstant.GraphIntervalType.YEARLY:
                        {
                            flag = year1 == year2;
                            break;
                        }
                    // Any other period type puts all rows into a single group.
                    default:
                        {
                            flag = true;
                            break;
                        }
                }
            }
            catch (Exception)
            {
                // A value that does not parse as a valid date counts as a different period, which
                // starts a new group.
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Returns the lesser of the two values, or DBNull when either one is DBNull. Equal values
        /// return val2.
        /// </summary>
        private static object MaxSmallerValue(object val1, object val2)
        {
            if (val1 is DBNull || val2 is DBNull)
            {
                return DBNull.Value;
            }
            if (((IComparable)val1).CompareTo(val2) == -1)
            {
                return val1;
            }
            return val2;
        }

        /// <summary>
        /// Returns the greater of the two values. A DBNull on one side yields the other side, so a
        /// null cell never replaces a known high.
        /// </summary>
        private static object MinGreaterValue(object val1, object val2)
        {
            if (val1 is DBNull)
            {
                return val2;
            }
            if (val2 is DBNull)
            {
                return val1;
            }
            if (((IComparable)val1).CompareTo(val2) == 1)
            {
                return val1;
            }
            return val2;
        }
    }

    /// <summary>
    /// Holds a column's display range and the first row index where the column has data, as read
    /// and written by calcMinMax.
    /// </summary>
    public class MinMax
    {
        private float _min;

        private float _max;

        private int _startIndex;

        public int StartIndex
        {
            get
            {
                return this._startIndex;
            }
            set
            {
                this._startIndex = value;
            }
        }

        public float MAX
        {
            get
            {
                return this._max;
            }
            set
            {
                this._max = value;
            }
        }

        public float MIN
        {
            get
            {
                return this._min;
            }
            set
            {
                this._min = value;
            }
        }

        public MinMax(int startIndex)
        {
            // Both bounds start at the -9999 marker that calcMinMax treats as no value.
            this._min = -9999f;
            this._max = -9999f;
            this._startIndex = startIndex;
        }
    }
}
