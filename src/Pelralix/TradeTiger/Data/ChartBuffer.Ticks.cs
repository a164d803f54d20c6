using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// The scrip's ticks folded into the two bars that CalculateIntradayInMinute and
    /// CalculateIntradayInMinuteFromRangeOrMinute take: the current minute's bar and the current day's bar.
    /// </summary>
    public partial class ChartBuffer
    {
        private GraphDataItem minuteBar;
        private GraphDataItem dayBar;

        /// <summary>
        /// A tick of the buffer's scrip (GraphContainer.RefreshCharts) folded into the minute's bar, stamped a second
        /// before the minute's end as the buffer stamps its interval bars (CalculateIntradayInMinute drops a bar at or
        /// before the open, so the opening minute's bar is not stamped at its start), and into the day's bar. A bar that a tick
        /// opens at the chart's own step (the day for a daily chart, else the minute) is added
        /// (CalculateIntradayInMinute); one that it updates takes the place of the bar of its minute or date
        /// (CalculateIntradayInMinuteFromRangeOrMinute). The buffer gets copies, so its bars never change under it.
        /// </summary>
        public void AddTick(DateTime time, float price, long quantity)
        {
            bool newMinute = Fold(ref minuteBar, time.Date.AddMinutes((int)time.TimeOfDay.TotalMinutes + 1).AddSeconds(-1), price, quantity);
            bool newDay = Fold(ref dayBar, time.Date, price, quantity);
            if (GraphKey.DataType == Constants.GraphDataType.Daily ? newDay : newMinute)
                CalculateIntradayInMinute(new GraphDataItem(minuteBar), new GraphDataItem(dayBar));
            else
                CalculateIntradayInMinuteFromRangeOrMinute(new GraphDataItem(minuteBar), new GraphDataItem(dayBar));
        }

        /// <summary>
        /// Folds a tick into the bar of the stamp given: the bar's high, low, close and quantity follow it; a bar of
        /// another stamp gives way to a new one that the tick opens (true).
        /// </summary>
        private static bool Fold(ref GraphDataItem bar, DateTime stamp, float price, long quantity)
        {
            int date = Convert.ToInt32(stamp.ToString("yyyyMMdd"));
            int time = Convert.ToInt32(stamp.ToString("HHmmss"));
            if (bar == null || bar.Date != date || bar.ITime != time)
            {
                bar = new GraphDataItem(date, price, price, price, price, quantity, 0m);
                bar.Time = stamp.ToString("HH:mm:ss");
                bar.ITime = time;
                bar.TimeInSec = (int)stamp.TimeOfDay.TotalSeconds;
                return true;
            }
            bar.HPrice = Math.Max(bar.HPrice, price);
            bar.LPrice = Math.Min(bar.LPrice, price);
            bar.CPrice = price;
            bar.Quantity += quantity;
            return false;
        }
    }
}
