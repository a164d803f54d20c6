using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Data
{
    public class IntervalCalculation
    {
        public List<GraphDataItem> CalculateIntraday(GraphKey graphKey, GraphData graphData)
        {
            try
            {
                if (graphData.Items.Count == 0)
                {
                   return null;
                }                   

                List<GraphDataItem> data = new List<GraphDataItem>();
                List<GraphDataItem> graphDataItems = graphData.Items.OrderBy(gd => gd.Day).ThenBy(gd => gd.Time).ToList();
                
                foreach (int day in graphDataItems.OrderBy(gd => gd.Date).Select(gd => gd.Date).Distinct().ToList())
                {
                    List<GraphDataItem> graphDataItemsByDay = graphDataItems.Where(gd => gd.Date == day).OrderBy(gd => gd.Sequence).ToList();

                    List<GraphDataItem> graphDataItemsBetweenMarketTimes = graphDataItemsByDay.Where(gd =>
                    {
                        int openingTime = ChartSettings.Current.ShowPreMarketData
                                              ? 0
                                              : graphKey.Exchange.GetOpeningTime(gd.Date.ToString(), true);

                        if (gd.ITime < openingTime)
                        {
                            return false;
                        }

                        int closingTime = (graphKey.Exchange == Constants.StringConstants.ExchangeOne || graphKey.Exchange == Constants.StringConstants.ExchangeTwo)
                                          && !ChartSettings.Current.ShowPostMarketData
                                              ? graphKey.Exchange.GetClosingTime(gd.Date.ToString(), true)
                                              : int.MaxValue;

                        return gd.ITime <= closingTime;
                    }).OrderBy(gd => gd.Sequence).ToList();

                    if (graphDataItemsBetweenMarketTimes.Count() > 0)
                    {
                        data.AddRange(CalculateInterval(graphKey, graphDataItemsBetweenMarketTimes));

                        // the items of this day are not needed any more
                        graphDataItems.RemoveRange(0, graphDataItemsByDay.Count);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, Constants.StringConstants.CalculationException + ex);
                return graphData.Items;
            }
        }

        /// <summary>
        /// Calculates OHLC values for symbol in interval mode
        /// </summary>
        /// <param name="graphKey">contains information about symbol and interval</param>
        /// <param name="date">tick data of one day</param>
        /// <returns>OHLC data per interval</returns>
        public static List<GraphDataItem> CalculateInterval(GraphKey graphKey, List<GraphDataItem> date)
        {
            try
            {
                List<GraphDataItem> data = new List<GraphDataItem>();
                List<GraphDataItem> graphDataItems = date.ToList();

                int fromTime = graphDataItems.ElementAt(0).Time;
                int toTime = graphDataItems.ElementAt(graphDataItems.Count - 1).Time;

                int TimeInMinutes = Convert.ToInt32(graphKey.ReInterval);

                if (TimeInMinutes == 0)
                {
                    return data;
                }

                int offset = 0;

                if (ChartSettings.Current.AlignIntervalToMarketOpen)
                {
                    offset = (fromTime - graphKey.Exchange.GetOpeningTime() % (TimeInMinutes * 60)) % (TimeInMinutes * 60);
                }
                else
                {
                    int remainder = 0;
                    int hours = Math.DivRem(graphKey.Exchange.GetOpeningTime(), 3600, out remainder);

                    offset = (fromTime - (hours * 3600)) % (TimeInMinutes * 60);
                }

                int i = fromTime - offset;
                int j = i + TimeInMinutes * 60;
                while (true)
                {
                    try
                    {
                        // get data between "i" and "j"
                        List<GraphDataItem> graphDataItemsBetweenIAndJ = graphDataItems.Where(gd => gd.ITime >= i && gd.ITime < j).ToList();

                        if (graphDataItemsBetweenIAndJ.Count() > 0)
                        {
                            int counter = graphDataItemsBetweenIAndJ.Count - 1;

                            // set OHLC
                            GraphDataItem graphDataItem = new GraphDataItem();
                            graphDataItem.OPrice = graphDataItemsBetweenIAndJ.ElementAt(0).OPrice;
                            graphDataItem.HPrice = graphDataItemsBetweenIAndJ.Max(gd => gd.HPrice);
                            graphDataItem.LPrice = graphDataItemsBetweenIAndJ.Min(gd => gd.LPrice);
                            graphDataItem.CPrice = graphDataItemsBetweenIAndJ.ElementAt(counter).CPrice;
                            graphDataItem.Date = graphDataItemsBetweenIAndJ.ElementAt(counter).Date;
                            graphDataItem.Time = j - 1;
                            graphDataItem.Time = graphDataItemsBetweenIAndJ.ElementAt(counter).Time;
                            graphDataItem.Sequence = graphDataItemsBetweenIAndJ.ElementAt(counter).Sequence;
                            graphDataItem.Quantity = graphDataItemsBetweenIAndJ.Sum(gd => gd.Quantity);
                            graphDataItem.AvgPrice = graphDataItemsBetweenIAndJ.ElementAt(counter).AvgPrice;

                            // turnover from volume and average price
                            long volume = graphDataItem.Quantity;
                            float averagePrice = graphDataItem.AvgPrice;
                            graphDataItem.TrdValue = Convert.ToDecimal(volume.ToString()) * Convert.ToDecimal(averagePrice.ToString());

                            graphDataItem.IsAggregated = true;

                            data.Add(graphDataItem);
                        }

                        // stop after the interval that holds the last item
                        if (j > toTime)
                        {
                            break;
                        }

                        // move on to the next interval
                        i = j;
                        j = i + TimeInMinutes * 60;

                        // drop the items already used
                        graphDataItems.RemoveRange(0, graphDataItemsBetweenIAndJ.Count);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseOnLogger(null, Constants.StringConstants.CalculationException + ex);
                    }
                }

                return data;
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, Constants.StringConstants.CalculationException + ex);
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, Constants.StringConstants.CalculationException + ex);
                return null;
            }
        }

        public static List<GraphDataItem> CalculateEOD(GraphKey graphKey, GraphData graphData)
        {
            if (graphData.Items.Count == 0)
            {
                return null;
            }

            List<GraphDataItem> data = new List<GraphDataItem>();

            switch (graphKey.ReInterval)
            {
                case Constants.StringConstants.One:
                    List<int> days = graphData.Items.OrderBy(g => g.Day).Select(g => g.Day).Distinct().ToList();

                    DateTime startDay = days.ElementAt(0).ToDateTime();

                    DateTime endDate = startDay.AddDays(8 - Convert.ToInt32(startDay.DayOfWeek)); // next monday

                    while (startDay <= days.ElementAt(days.Count - 1).ToDateTime())
                    {
                        try
                        {
                            int start = Convert.ToInt32(startDay.ToString(Constants.StringConstants.DateFormat));
                            int end = Convert.ToInt32(endDate.ToString(Constants.StringConstants.DateFormat));

                            List<GraphDataItem> graphDataItems = graphData.Items.Where(gd => gd.Day >= start && gd.Day < end).ToList();

                            if (graphDataItems.Count() > 0)
                            {
                                // set OHLC
                                GraphDataItem graphDataItem = new GraphDataItem();
                                graphDataItem.OPrice = graphDataItems.ElementAt(0).OPrice;
                                graphDataItem.HPrice = graphDataItems.Max(gd => gd.HPrice);
                                graphDataItem.LPrice = graphDataItems.Min(gd => gd.LPrice);
                                graphDataItem.CPrice = graphDataItems.Last().CPrice;
                                graphDataItem.Date = graphDataItems.Last().Date;
                                graphDataItem.Quantity = graphDataItems.Sum(gd => gd.Quantity);
                                graphDataItem.AvgPrice = graphDataItems.Last().AvgPrice;

                                // turnover from volume and average price
                                long volume = graphDataItem.Quantity;
                                float averagePrice = graphDataItem.AvgPrice;
                                graphDataItem.TrdValue = Convert.ToDecimal(volume.ToString()) * Convert.ToDecimal(averagePrice.ToString());

                                graphDataItem.IsAggregated = true;

                                data.Add(graphDataItem);
                            }

                            startDay = endDate;

                            endDate = startDay.AddDays(7);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.RaiseOnLogger(null, Constants.StringConstants.CalculationException + ex);
                        }
                    }

                    return data;

                case Constants.StringConstants.Two:
                    List<int> yearMonth = graphData.Items.Select(gd => gd.Day / 100).Distinct().ToList();

                    if (yearMonth.Count() > 0)
                    {
                        // for every yearmonth calc
                        yearMonth.ForEach((y) =>
                        {
                            try
                            {
                                data.AddRange(CalcMonth(graphData, y, y));
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.RaiseOnLogger(null, Constants.StringConstants.CalculationException + ex);
                            }
                        });

                        return data;
                    }

                    break;

                case Constants.StringConstants.Three:
                    // for every year calc the four quarters
                    graphData.Items.Select(g => g.Day / 10000).Distinct().ToList().ForEach((year) =>
                    {
                        try
                        {
                            int yearStart = year * 100;
                            data.AddRange(CalcMonth(graphData, yearStart + 1, yearStart + 3));
                            data.AddRange(CalcMonth(graphData, yearStart + 4, yearStart + 6));
                            data.AddRange(CalcMonth(graphData, yearStart + 7, yearStart + 9));
                            data.AddRange(CalcMonth(graphData, yearStart + 10, yearStart + 12));
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.RaiseOnLogger(null, Constants.StringConstants.CalculationException + ex);
                        }
                    });

                    return data;

                case Constants.StringConstants.Four:
                    // for every year calc the two halves
                    List<int> halfYearly = graphData.Items.Select(g => g.Day / 10000).Distinct().ToList();
                    if (halfYearly.Count() > 0)
                    {
                        halfYearly.ForEach((hy) =>
                        {
                            try
                            {
                                int yearStart = hy * 100;
                                data.AddRange(CalcMonth(graphData, yearStart + 1, yearStart + 6));
                                data.AddRange(CalcMonth(graphData, yearStart + 7, yearStart + 12));
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.RaiseOnLogger(null, Constants.StringConstants.CalculationException + ex);
                            }
                        });

                        return data;
                    }

                    break;

                case Constants.StringConstants.Five:
                    // for every year calc
                    graphData.Items.Select(g => g.Day / 10000).Distinct().ToList().ForEach((year) =>
                    {
                        try
                        {
                            int yearStart = year * 100;
                            data.AddRange(CalcMonth(graphData, yearStart + 1, yearStart + 12));
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.RaiseOnLogger(null, Constants.StringConstants.CalculationException + ex);
                        }
                    });

                    return data;

                default:
                    break;
            }

            return graphData.Items;
        }

        /// <summary>
        /// Builds one OHLC item from all items whose year and month (yyyyMM) lie between the given bounds.
        /// </summary>
        /// <param name="dateCalculation">daily data</param>
        /// <param name="lookingInto">first year and month, inclusive</param>
        /// <param name="dateTo">last year and month, inclusive</param>
        /// <returns>a list with one item, or an empty list when no data matches</returns>
        private static List<GraphDataItem> CalcMonth(GraphData dateCalculation, int lookingInto, int dateTo)
        {
            List<GraphDataItem> data = new List<GraphDataItem>();
            List<GraphDataItem> graphDataItems = dateCalculation.Items.Where(gd => gd.Day / 100 >= lookingInto && gd.Day / 100 <= dateTo).ToList();
            if (graphDataItems.Count() > 0)
            {
                // set OHLC
                GraphDataItem graphDataItem = new GraphDataItem();

                graphDataItem.OPrice = graphDataItems.ElementAt(0).OPrice;

                graphDataItem.HPrice = graphDataItems.Max(gd => gd.HPrice);

                graphDataItem.LPrice = graphDataItems.Min(gd => gd.LPrice);

                graphDataItem.CPrice = graphDataItems.Last().CPrice;

                graphDataItem.Date = graphDataItems.Last().Date;

                graphDataItem.Quantity = graphDataItems.Sum(gd => gd.Quantity);

                graphDataItem.AvgPrice = graphDataItems.Last().AvgPrice;

                // turnover from volume and average price
                long volume = graphDataItem.Quantity;
                float averagePrice = graphDataItem.AvgPrice;
                graphDataItem.TrdValue = Convert.ToDecimal(volume.ToString()) * Convert.ToDecimal(averagePrice.ToString());

                graphDataItem.IsAggregated = true;

                data.Add(graphDataItem);
            }

            return data;
        }
        
        internal static List<GraphDataItem> CalculateFutureDates(GraphKey graphKey, int lastDay, int lastTime, int iterations)
        {
            DateTime yearEnd = new DateTime();

            List<GraphDataItem> data = new List<GraphDataItem>();

            try
            {
                int iteration = 0;
                List<GraphDataItem> start = new List<GraphDataItem>();

                DateTime date = new DateTime();
                DateTime endDate = new DateTime();

                switch (graphKey.GraphDataType)
                {
                    #region Intraday

                    case Constants.GraphDataType.Basic:
                    case Constants.GraphDataType.Optical:
                        int interval = graphKey.ReInterval.ToInt();
                        if (interval == 0)
                        {
                            return data;
                        }

                        date = new DateTime(lastDay.ToString().Substring(0, 4).ToInt(),
                                            lastDay.ToString().Substring(4, 2).ToInt(),
                                            lastDay.ToString().Substring(6, 2).ToInt());

                        int to = (int)Math.Floor(lastTime / (interval * 60.0) + 1) * (60 * interval) - 1 + interval * 60;
                        for (int i = 1; i <= iterations; i++)
                        {
                            if (to > graphKey.Exchange.GetClosingTime())
                            {
                                date = date.AddDays(1);

                                for (; graphKey.Exchange.IsHoliday(Convert.ToInt32(date.ToString(Constants.StringConstants.DateFormat))); date = date.AddDays(1))
                                {
                                }
                                to = graphKey.Exchange.GetOpeningTime();

                                to--;
                                to += interval * 60;
                            }

                            date = new DateTime(date.Year, date.Month, date.Day, (int)Math.Floor(to / 3600.0), (int)Math.Floor((to / 60.0) % 60), (int)Math.Floor(to % 60.0));

                            GraphDataItem graphDataItem = new GraphDataItem(date, decimal.Zero, true);
                            graphDataItem.Time = Convert.ToInt32(graphDataItem.Time.ToSecondsOfDay());
                            data.Add(graphDataItem);

                            to += interval * 60;
                        }

                        break;

                    #endregion Intraday

                    #region EOD

                    case Constants.GraphDataType.All:
                        DateTime startDateTmp;
                        DateTime periodStart;

                        switch (graphKey.ReInterval)
                        {
                            #region Zero(Daily)

                            case Constants.StringConstants.Zero:
                                DateTime day = new DateTime(lastDay.ToString().Substring(0, 4).ToInt(), lastDay.ToString().Substring(4, 2).ToInt(), lastDay.ToString().Substring(6, 2).ToInt());
                                date = day.AddDays(1);

                                endDate = date;
                                while (iteration != iterations)
                                {
                                    if (!graphKey.Exchange.IsHoliday(Convert.ToInt32(endDate.ToString(Constants.StringConstants.DateFormat))))
                                    {
                                        start.Add(new GraphDataItem(endDate, decimal.Zero, true));
                                        iteration++;
                                    }
                                    endDate = endDate.AddDays(1);
                                }
                                data.AddRange(start);

                                return data;

                            #endregion Zero(Daily)

                            #region One(Weekly)

                            case Constants.StringConstants.One:

                                date = new DateTime(lastDay.ToString().Substring(0, 4).ToInt(), lastDay.ToString().Substring(4, 2).ToInt(), lastDay.ToString().Substring(6, 2).ToInt());
                                DateTime weekStart = date.AddDays(8 - Convert.ToInt32(date.DayOfWeek));
                                startDateTmp = weekStart.AddDays(4);

                                endDate = startDateTmp.AddDays(7 * iterations);
                                while (startDateTmp <= endDate)
                                {
                                    try
                                    {
                                        if (!graphKey.Exchange.IsHoliday(Convert.ToInt32(startDateTmp.ToString(Constants.StringConstants.DateFormat))))
                                        {
                                            GraphDataItem graphDataItem = new GraphDataItem(startDateTmp, decimal.Zero, true);
                                            data.Add(graphDataItem);
                                            startDateTmp = startDateTmp.AddDays(8 - Convert.ToInt32(startDateTmp.DayOfWeek));
                                            startDateTmp = startDateTmp.AddDays(4);
                                        }
                                        else
                                        {
                                            startDateTmp = startDateTmp.AddDays(-1);
                                            for (; graphKey.Exchange.IsHoliday(Convert.ToInt32(startDateTmp.ToString(Constants.StringConstants.DateFormat))); startDateTmp = startDateTmp.AddDays(-1))
                                            {
                                            }
                                            endDate = endDate.AddDays(7);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.RaiseOnLogger(Constants.StringConstants.EXCEPTION, ex.ToString());
                                    }
                                }

                                return data;

                            #endregion One(Weekly)

                            #region Two(Monthly)

                            case Constants.StringConstants.Two:

                                date = new DateTime(lastDay.ToString().Substring(0, 4).ToInt(), lastDay.ToString().Substring(4, 2).ToInt(), lastDay.ToString().Substring(6, 2).ToInt());
                                periodStart = new DateTime(date.Year, date.Month, 1);
                                periodStart = periodStart.AddMonths(2);
                                startDateTmp = periodStart.AddDays(-1);
                                startDateTmp = new DateTime(startDateTmp.Year, startDateTmp.Month, DateTime.DaysInMonth(startDateTmp.Year, startDateTmp.Month));
                                endDate = startDateTmp.AddMonths(iterations);
                                endDate = new DateTime(endDate.Year, endDate.Month, DateTime.DaysInMonth(endDate.Year, endDate.Month));

                                while (startDateTmp <= endDate)
                                {
                                    try
                                    {
                                        if (!graphKey.Exchange.IsHoliday(Convert.ToInt32(startDateTmp.ToString(Constants.StringConstants.DateFormat))))
                                        {
                                            GraphDataItem graphDataItem = new GraphDataItem(startDateTmp, decimal.Zero, true);
                                            data.Add(graphDataItem);
                                            startDateTmp = startDateTmp.AddMonths(1);
                                            startDateTmp = new DateTime(startDateTmp.Year, startDateTmp.Month, DateTime.DaysInMonth(startDateTmp.Year, startDateTmp.Month));
                                        }
                                        else
                                        {
                                            startDateTmp = startDateTmp.AddDays(-1);
                                            for (; graphKey.Exchange.IsHoliday(Convert.ToInt32(startDateTmp.ToString(Constants.StringConstants.DateFormat))); startDateTmp = startDateTmp.AddDays(-1))
                                            {
                                            }
                                            endDate = endDate.AddMonths(1);
                                            endDate = new DateTime(endDate.Year, endDate.Month, DateTime.DaysInMonth(endDate.Year, endDate.Month));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.RaiseOnLogger(Constants.StringConstants.EXCEPTION, ex.ToString());
                                    }
                                }

                                break;

                            #endregion Two(Monthly)

                            #region Three(Quaterly)

                            case Constants.StringConstants.Three:

                                date = new DateTime(lastDay.ToString().Substring(0, 4).ToInt(), lastDay.ToString().Substring(4, 2).ToInt(), lastDay.ToString().Substring(6, 2).ToInt());
                                periodStart = new DateTime(date.Year, (int)Math.Ceiling(date.Month / 3.0) * 3, 1);
                                periodStart = periodStart.AddMonths(1);
                                startDateTmp = periodStart.AddDays(-1);
                                startDateTmp = startDateTmp.AddMonths(3);
                                startDateTmp = new DateTime(startDateTmp.Year, startDateTmp.Month, DateTime.DaysInMonth(startDateTmp.Year, startDateTmp.Month));
                                endDate = startDateTmp.AddMonths(iterations * 3);
                                endDate = new DateTime(endDate.Year, endDate.Month, DateTime.DaysInMonth(endDate.Year, endDate.Month));

                                while (startDateTmp <= endDate)
                                {
                                    try
                                    {
                                        if (!graphKey.Exchange.IsHoliday(Convert.ToInt32(startDateTmp.ToString(Constants.StringConstants.DateFormat))))
                                        {
                                            GraphDataItem graphDataItem = new GraphDataItem(startDateTmp, decimal.Zero, true);
                                            data.Add(graphDataItem);
                                            startDateTmp = startDateTmp.AddMonths(3);
                                            startDateTmp = new DateTime(startDateTmp.Year, startDateTmp.Month, DateTime.DaysInMonth(startDateTmp.Year, startDateTmp.Month));
                                        }
                                        else
                                        {
                                            startDateTmp = startDateTmp.AddDays(-1);
                                            for (; graphKey.Exchange.IsHoliday(Convert.ToInt32(startDateTmp.ToString(Constants.StringConstants.DateFormat))); startDateTmp = startDateTmp.AddDays(-1))
                                            {
                                            }
                                            endDate = endDate.AddMonths(3);
                                            endDate = new DateTime(endDate.Year, endDate.Month, DateTime.DaysInMonth(endDate.Year, endDate.Month));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.RaiseOnLogger(Constants.StringConstants.EXCEPTION, ex.ToString());
                                    }
                                }

                                break;

                            #endregion Three(Quaterly)

                            #region Four(Halfyearly)

                            case Constants.StringConstants.Four:

                                date = new DateTime(lastDay.ToString().Substring(0, 4).ToInt(), lastDay.ToString().Substring(4, 2).ToInt(), lastDay.ToString().Substring(6, 2).ToInt());
                                periodStart = new DateTime(date.Year, (int)Math.Ceiling(date.Month / 6.0) * 6, 1);
                                periodStart = periodStart.AddMonths(1);
                                startDateTmp = periodStart.AddDays(-1);
                                startDateTmp = new DateTime(startDateTmp.Year, startDateTmp.Month, DateTime.DaysInMonth(startDateTmp.Year, startDateTmp.Month));
                                endDate = startDateTmp.AddMonths(iterations * 6);
                                endDate = new DateTime(endDate.Year, endDate.Month, DateTime.DaysInMonth(endDate.Year, endDate.Month));
                                while (startDateTmp <= endDate)
                                {
                                    try
                                    {
                                        if (!graphKey.Exchange.IsHoliday(Convert.ToInt32(startDateTmp.ToString(Constants.StringConstants.DateFormat))))
                                        {
                                            startDateTmp = new DateTime(startDateTmp.Year, startDateTmp.Month, DateTime.DaysInMonth(startDateTmp.Year, startDateTmp.Month));

                                            GraphDataItem graphDataItem = new GraphDataItem(startDateTmp, decimal.Zero, true);
                                            data.Add(graphDataItem);
                                            startDateTmp = startDateTmp.AddMonths(6);
                                            startDateTmp = new DateTime(startDateTmp.Year, startDateTmp.Month, DateTime.DaysInMonth(startDateTmp.Year, startDateTmp.Month));
                                        }
                                        else
                                        {
                                            startDateTmp = startDateTmp.AddDays(-1);
                                            for (; graphKey.Exchange.IsHoliday(Convert.ToInt32(startDateTmp.ToString(Constants.StringConstants.DateFormat))); startDateTmp = startDateTmp.AddDays(-1))
                                            {
                                            }
                                            endDate = endDate.AddMonths(6);
                                            endDate = new DateTime(endDate.Year, endDate.Month, DateTime.DaysInMonth(endDate.Year, endDate.Month));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.RaiseOnLogger(Constants.StringConstants.EXCEPTION, ex.ToString());
                                    }
                                }

                                break;

                            #endregion Four(Halfyearly)

                            #region Five(Yearly)

                            case Constants.StringConstants.Five:

                                date = new DateTime(lastDay.ToString().Substring(0, 4).ToInt(), lastDay.ToString().Substring(4, 2).ToInt(), lastDay.ToString().Substring(6, 2).ToInt());
                                yearEnd = new DateTime(date.Year + 1, 12, DateTime.DaysInMonth(date.Year + 1, 12));
                                endDate = yearEnd.AddYears(iterations);
                                endDate = new DateTime(endDate.Year, yearEnd.Month, DateTime.DaysInMonth(endDate.Year, yearEnd.Month));
                                while (date <= endDate)
                                {
                                    try
                                    {
                                        if (!graphKey.Exchange.IsHoliday(Convert.ToInt32(yearEnd.ToString(Constants.StringConstants.DateFormat))))
                                        {
                                            GraphDataItem graphDataItem = new GraphDataItem(yearEnd, decimal.Zero, true);
                                            data.Add(graphDataItem);
                                            yearEnd = yearEnd.AddYears(1);
                                            date = yearEnd;
                                        }
                                        else
                                        {
                                            yearEnd = yearEnd.AddDays(-1);
                                            for (; graphKey.Exchange.IsHoliday(Convert.ToInt32(yearEnd.ToString(Constants.StringConstants.DateFormat))); yearEnd = yearEnd.AddDays(-1))
                                            {
                                            }
                                            endDate = yearEnd.AddYears(1);
                                            endDate = new DateTime(endDate.Year, yearEnd.Month, DateTime.DaysInMonth(endDate.Year, yearEnd.Month));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.RaiseOnLogger(Constants.StringConstants.EXCEPTION, ex.ToString());
                                    }
                                }

                                break;

                                #endregion Five(Yearly)
                        }

                        break;

                        #endregion EOD
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(Constants.StringConstants.EXCEPTION, ex.ToString());
            }
            return data;
        }
    }
}
