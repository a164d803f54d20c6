/*
 * Holds a serializable pair of long start and end values. The parameterless constructor sets both
 * to 0, and the two-argument constructor stores them as given without checking that start precedes
 * end.
 */
using System;
using System.Windows;

namespace Pelralix.TradeTiger.WpfChart
{
    [Serializable]
    public class WpfXYChartDataInfo
    {
        private long startDate;
        private long endDate;

        public long EndDate
        {
            get { return this.endDate; }
            set { this.endDate = value; }
        }
        public long StartDate
        {
            get { return this.startDate; }
            set { this.startDate = value; }
        }

        public WpfXYChartDataInfo()
        {
            this.startDate = 0;
            this.endDate = 0;
        }

        public WpfXYChartDataInfo(long startDate, long endDate)
        {
            this.startDate = startDate;
            this.endDate   = endDate ;
        }
    } //class WpfXYChartDataInfo;
}
