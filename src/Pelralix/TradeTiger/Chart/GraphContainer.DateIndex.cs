/*
 * Maps dates and times to positions in the chart's price series and finds the starting renko row.
 * GetIndexOfStartRecord takes the RENKO entry of graphInstContainer and, starting from
 * graphData.MinIndex(), steps back one unit at a time until a row of the first renko list matches
 * by Date or Time, falling back to that list's first row. The date-time lookups search a
 * GraphDataItem list (lstPriceDataFut, a snapshot of ChartBaseData, or a caller's list). An exact
 * date gives that row's index, a missing date gives the index of the first later date plus a count
 * of rows before the requested time, and an empty time or one starting with "0" gives the count of
 * rows dated before the date. Failures in these lookups are logged through GeneralEvents and yield
 * 0, while GetGraphTitle refreshes the tick fields and the cached ScripMaster before reading
 * GraphTitle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.DataModel;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Returns a new, empty ResultData when the RENKO entry is not a RenkoChart; otherwise a
        /// row of the first list in renkoList chosen by the search below. There is no try block
        /// here, so an empty renkoList makes First() throw to the caller.
        /// </summary>
        public ResultData GetIndexOfStartRecord()
        {
            ResultData retValue = new ResultData();
            if (graphInstContainer[CommonData.RENKO] is RenkoChart RenKo)
            {
                int defaultMinIndex = graphData.MinIndex();
                // A min index of zero or less means the chart starts at its beginning, so the
                // first row of the first renko list is used directly.
                if (defaultMinIndex <= 0)
                {
                    defaultMinIndex = 0;
                    retValue = RenKo.renkoList.First()[0];
                }
                else
                {
                    // For day data the min index is compared with each row's Date, and when
                    // nothing matches it is lowered by one until a row matches or it reaches zero.
                    // For example, with a min index of 105 and rows dated 103 and 110, it tries
                    // 105, 104 and then 103, and returns the row dated 103.
                    if (graphData.GraphDataType() == Constants.GraphDataType.DAY)
                    {
                        retValue = RenKo.renkoList.First().FirstOrDefault(row => row.Date == defaultMinIndex);
                        while (retValue == null)
                        {
                            defaultMinIndex = defaultMinIndex - 1;
                            if (defaultMinIndex <= 0)
                            {
                                retValue = RenKo.renkoList.First()[0];
                                break;
                            }
                            retValue = RenKo.renkoList.First().FirstOrDefault(row => row.Date == defaultMinIndex);
                        }
                    }
                    // Minute data runs the same backward search against Time instead of Date; the
                    // number of passes grows with the gap between the min index and the nearest
                    // earlier Time.
                    if (graphData.GraphDataType() == Constants.GraphDataType.MIN)
                    {
                        retValue = RenKo.renkoList.First().FirstOrDefault(row => row.Time == defaultMinIndex);
                        while (retValue == null)
                        {
                            defaultMinIndex = defaultMinIndex - 1;
                            if (defaultMinIndex <= 0)
                            {
                                retValue = RenKo.renkoList.First()[0];
                                break;
                            }
                            retValue = RenKo.renkoList.First().FirstOrDefault(row => row.Time == defaultMinIndex);
                        }
                    }
                    // Second data also searches on Time. A data type other than DAY, MIN or SEC
                    // leaves retValue as the empty ResultData created at the start.
                    if (graphData.GraphDataType() == Constants.GraphDataType.SEC)
                    {
                        retValue = RenKo.renkoList.First().FirstOrDefault(row => row.Time == defaultMinIndex);
                        while (retValue == null)
                        {
                            defaultMinIndex = defaultMinIndex - 1;
                            if (defaultMinIndex <= 0)
                            {
                                retValue = RenKo.renkoList.First()[0];
                                break;
                            }
                            retValue = RenKo.renkoList.First().FirstOrDefault(row => row.Time == defaultMinIndex);
                        }
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Gets the near match index for the passed date and time which is generally passed for Annotations.(Mostly Used For Futures)
        /// </summary>
        /// <param name="date" type="int">
        ///     <para>
        ///         Date for which the nearest matching index has to be got.(d1.d2.m1.m2.y1.y2)
        ///     </para>
        /// </param>
        /// <param name="time" type="string">
        ///     <para>
        ///         Time for which the nearest matching index has to be got.(h1.h2.m1.m2)
        ///     </para>
        /// </param>
        public int GetIndexFromDateTime(int date, string time)
        {
            // Stays 0 when tickData is null or the list is empty, so callers cannot tell those
            // cases from a real index of 0.
            int resultIndex = 0;
            try
            {
                // A time that is non-empty and does not start with "0" takes the time-of-day path,
                // which always returns early; null, empty or leading-"0" times fall through to the
                // date-only count below.
                if (!string.IsNullOrEmpty(time))
                {
                    if (time.Length > 0)
                    {
                        if (!time.StartsWith("0"))
                        {
                            // Only the time text is parsed, since just the time of day is used.
                            // Convert.ToDateTime parses it with the current culture, and a format
                            // it rejects ends in the catch and gives 0.
                            DateTime dateTime = Convert.ToDateTime(time);
                            TimeSpan ts = dateTime.TimeOfDay;
                            // Seconds since midnight, compared with each row's Time; for example
                            // "09:30" gives 9 × 3600 + 30 × 60 = 34200.
                            int datetime = (int)ts.TotalSeconds;
                            // tickData acts only as a gate here; the rows themselves come from
                            // lstPriceDataFut.
                            if (tickData != null && lstPriceDataFut.Count > 0)
                            {
                                // An exact date match returns the index of the first row of that
                                // day, whatever the requested time.
                                GraphDataItem item = lstPriceDataFut.FirstOrDefault(x => x.Date == date);
                                if (item == null)
                                {
                                    // When the date is missing, the base is the index of the first
                                    // row with a later date. If no such row exists, item stays
                                    // null, the count added below is zero, and the result is 0.
                                    item = lstPriceDataFut.FirstOrDefault(x => x.Date > date);
                                    if (item != null)
                                    {
                                        resultIndex = lstPriceDataFut.IndexOf(item);
                                    }
                                    else
                                    {
                                        resultIndex = 0;
                                    }
                                    // Adds the count of rows on the base bar's day whose Time is
                                    // below the requested seconds. For example, a base of 10 and
                                    // 4 such rows gives 14.
                                    resultIndex = resultIndex + (lstPriceDataFut.ToList()).ToList().Where(row => item != null && row.Date == item.Date && row.Time < datetime).ToList().Count;
                                }
                                else
                                {
                                    resultIndex = lstPriceDataFut.IndexOf(item);
                                }
                            }
                            return resultIndex;
                        }
                    }
                }
                // Date-only path: counts the non-null rows dated before date. In a list ordered by
                // date this is the position of the first row on or after it; for example, dates 1,
                // 1, 2, 3 and date 2 give 2.
                if (tickData != null)
                {
                    if (lstPriceDataFut.Count > 0)
                    {
                        List<GraphDataItem> tempPriceData = null;
                        tempPriceData = lstPriceDataFut.ToList().ToList();
                        if (tempPriceData != null)
                        {
                            for (int startIndex = 0; startIndex < tempPriceData.Count; startIndex++)
                            {
                                if (tempPriceData[startIndex] != null)
                                {
                                    if (tempPriceData[startIndex].Date < date)
                                    {
                                        resultIndex++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException e1)
            {
                // Any failure, including a time text that Convert.ToDateTime rejects, is logged
                // with its stack trace and reported as 0, the same value an empty list gives.
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "GetIndexFromDateTime : " + e1.Message + " " + e1.StackTrace);
                resultIndex = 0;
            }
            catch (Exception e2)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "GetIndexFromDateTime : " + e2.Message + " " + e2.StackTrace);
                resultIndex = 0;
            }
            return resultIndex;
        }
        /// <summary>
        /// Works like GetIndexFromDateTime but reads a snapshot of ChartBaseData, parses the date
        /// and time together, and uses -1 as the base when no row has the date or a later one.
        /// </summary>
        public int GetIndexIntraOIFromDateTime(int date, string time)
        {
            int resultIndex = 0;
            try
            {
                if (!string.IsNullOrEmpty(time))
                {
                    if (time.Length > 0)
                    {
                        if (!time.StartsWith("0"))
                        {
                            // The date's digits and the time are joined into one text before
                            // parsing, and only TimeOfDay is kept. A combined text the current
                            // culture cannot parse sends the call to the catch and yields 0.
                            DateTime dateTime = Convert.ToDateTime(date.ToString() + " " + time);
                            TimeSpan ts = dateTime.TimeOfDay;
                            int datetime = (int)ts.TotalSeconds;
                            if (tickData != null && ChartBaseData.Count > 0)
                            {
                                // Copying to a list lets the FirstOrDefault and IndexOf calls
                                // below work on one snapshot of the rows.
                                List<GraphDataItem> tempList1 = ChartBaseData.ToList().ToList();
                                GraphDataItem item = tempList1.FirstOrDefault(x => x.Date == date);
                                if (item == null)
                                {
                                    item = tempList1.FirstOrDefault(x => x.Date > date);
                                    if (item != null)
                                    {
                                        resultIndex = tempList1.IndexOf(item);
                                    }
                                    else
                                    {
                                        // With no later date the base is -1, so the result is one
                                        // less than the count added next.
                                        resultIndex = -1;
                                    }
                                    // The added count takes every row in the list whose Time is
                                    // below the requested seconds; for example, a base of 10 and 6
                                    // such rows give 16.
                                    resultIndex = resultIndex + (tempList1.ToList()).ToList().Where(row => row.Time < datetime).ToList().Count;
                                }
                                else
                                {
                                    resultIndex = tempList1.IndexOf(item);
                                }
                            }
                            return resultIndex;
                        }
                    }
                }

                // Date-only path, as in GetIndexFromDateTime: the result is the number of non-null
                // rows dated before date.
                if (tickData != null)
                {
                    if (ChartBaseData.Count > 0)
                    {
                        List<GraphDataItem> tempPriceData = ChartBaseData.ToList().ToList();
                        if (tempPriceData != null)
                        {
                            for (int startIndex = 0; startIndex < tempPriceData.Count; startIndex++)
                            {
                                if (tempPriceData[startIndex] != null)
                                {
                                    if (tempPriceData[startIndex].Date < date)
                                    {
                                        resultIndex = resultIndex + 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException e1)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "GetIndexIntraOIFromDateTime : " + e1.Message + " " + e1.StackTrace);
                resultIndex = 0;
            }
            catch (Exception e2)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "GetIndexIntraOIFromDateTime : " + e2.Message + " " + e2.StackTrace);
                resultIndex = 0;
            }
            return resultIndex;
        }
        /// <summary>
        /// Same lookup over a list the caller passes in. A null or empty list gives 0 on both
        /// paths, and the list is only read.
        /// </summary>
        public int GetIndexIntraOIFromDateTime(int date, string time, List<GraphDataItem> tempList)
        {
            int resultIndex = 0;
            try
            {
                if (!string.IsNullOrEmpty(time))
                {
                    if (time.Length > 0)
                    {
                        if (!time.StartsWith("0"))
                        {
                            DateTime dateTime = Convert.ToDateTime(date.ToString() + " " + time);
                            TimeSpan ts = dateTime.TimeOfDay;
                            int datetime = (int)ts.TotalSeconds;
                            if (tempList != null && tempList.Count > 0)
                            {
                                // An exact date match returns the index of that day's first row
                                // without looking at the time.
                                GraphDataItem item = tempList.FirstOrDefault(x => x.Date == date);
                                if (item == null)
                                {
                                    item = tempList.FirstOrDefault(x => x.Date > date);
                                    if (item != null)
                                    {
                                        resultIndex = tempList.IndexOf(item);
                                    }
                                    else
                                    {
                                        resultIndex = -1;
                                    }
                                    // As in the other overload, the count covers every row in
                                    // tempList with a Time below the requested seconds, added to
                                    // the later-date base or to -1.
                                    resultIndex = resultIndex + (tempList.ToList()).ToList().Where(row => row.Time < datetime).ToList().Count;
                                }
                                else
                                {
                                    resultIndex = tempList.IndexOf(item);
                                }
                            }
                            return resultIndex;
                        }
                    }
                }

                if (tempList != null)
                {
                    if (tempList.Count > 0)
                    {
                        // The fallback counts non-null rows dated before date, so a list whose
                        // dates are all later gives 0.
                        for (int startIndex = 0; startIndex < tempList.Count; startIndex++)
                        {
                            if (tempList[startIndex] != null)
                            {
                                if (tempList[startIndex].Date < date)
                                {
                                    resultIndex = resultIndex + 1;
                                }
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException e1)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "GetIndexIntraOIFromDateTime : " + e1.Message + " " + e1.StackTrace);
                resultIndex = 0;
            }
            catch (Exception e2)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "GetIndexIntraOIFromDateTime : " + e2.Message + " " + e2.StackTrace);
                resultIndex = 0;
            }
            return resultIndex;
        }

        /// <summary>
        /// Gets the near match of TimeFrameIndex for the passed date and time which is generally passed for Annotations.(Mostly used For Futures)
        /// </summary>
        /// <param name="date" type="int">
        ///     <para>
        ///         Date for which the nearest matching index has to be got.(d1.d2.m1.m2.y1.y2)
        ///     </para>
        /// </param>
        public int Getindex4mDate(long date)
        {
            // Stays 0 for an empty lstPriceDataFut and is returned unchanged after any logged
            // exception.
            int index = 0;
            try
            {
                    // This local copy is named ChartBaseData, so within this method that name
                    // refers to the snapshot of lstPriceDataFut, not to the member of the same
                    // name.
                    List<GraphDataItem> ChartBaseData = lstPriceDataFut.ToList();
                    if (ChartBaseData.Count > 0)
                    {
                        // An exact date gives the index of its first row; otherwise the result is
                        // the number of rows dated earlier. For example, dates 10, 20, 30 and date
                        // 25 give 2.
                        List<GraphDataItem> exactIndex = ChartBaseData.ToList().Where(row => row.Date == date).ToList();
                        if (ChartBaseData != null && exactIndex != null)
                        {
                            if (exactIndex.Count() > 0)
                            {
                                index = ChartBaseData.IndexOf(exactIndex.First());
                            }
                            else
                            {
                                index = ChartBaseData.Count(row => row.Date < date);
                            }
                        }
                        else
                        {
                            index = ChartBaseData.Count(row => row.Date < date);
                        }
                    }
            }
            catch (ArgumentException ae)
            {
                // Each catch logs the requested date with the message and stack trace; the method
                // then returns whatever index held before the throw, normally 0.
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "Getindex4mDate in graphcontainer:" + date + ae.Message + " " + ae.StackTrace);
            }
            catch (OverflowException oe)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "Getindex4mDate in graphcontainer:" + date + oe.Message + " " + oe.StackTrace);
            }
            catch (FormatException fe)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "Getindex4mDate in graphcontainer:" + date + fe.Message + " " + fe.StackTrace);
            }
            catch (InvalidOperationException inve)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "Getindex4mDate in graphcontainer:" + date + inve.Message + " " + inve.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "Getindex4mDate in graphcontainer:" + date + ex.Message + " " + ex.StackTrace);
            }

            return index;
        }

        /// <summary>
        /// Copies the tick's market type, date, last traded price and time into ScripName,
        /// TickDate, LTP and TickTime, then returns the GraphTitle property, which is read only
        /// after these fields are set.
        /// </summary>
        public string GetGraphTitle(Tick currTick)
        {
            try
            {
                if (currTick != null)
                {
                    ScripName = currTick.MarketType().ToString();
                    // With a tick, the scrip is looked up by market segment and symbol only while
                    // none is cached; without a tick, the lookup runs on every call and replaces
                    // the cached value when it succeeds.
                    if (ScripMaster == null)
                    {
                        if (TradingBookCollection.Get(graphData.MarketSegmentID(), graphData.Symbol()) is ScripMaster scrip)
                        {
                            ScripMaster = scrip;
                        }
                    }
                    // The tick's date and time are stored separately, in TickDate and TickTime, on
                    // each call that passes a tick.
                    TickDate = currTick.Date();
                    if (iscurrency)
                    {
                        float price = currTick.LTP();
                        LTP = (price).Str();
                    }
                    else
                    {
                        float price = currTick.LTP();
                        LTP = (price).Str();
                    }
                    TickTime = currTick.Time();
                }
                else if (TradingBookCollection.Get(graphData.MarketSegmentID(), graphData.Symbol()) is ScripMaster scrip)
                {
                    ScripMaster = scrip;
                }
                return GraphTitle;
            }
            catch (Exception ex)
            {
                // Errors are logged with a null sender, and the method returns an empty string
                // instead of a title.
                GeneralEvents.LogEvent(GeneralEvents.Reference, null, "GetGraphTitle : " + ex.Message + " " + ex.StackTrace);
                return string.Empty;
            }
        }
    }
}
