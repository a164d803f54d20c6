/*
 * Expresses the gap between two DateTime values as whole years, then whole months, then whole
 * days, with the leftover of under one day split into hours, minutes, seconds and milliseconds.
 * CompareDates puts its inputs in order, then runs a small loop driven by the private Phase enum.
 * Each calendar unit is counted by stepping forward until the next step would pass the later date.
 * The result is built once through the constructor, and the private setters keep every component
 * fixed after that.
 */
using System;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    public struct DateTimeSpan
    {
        private int _years;
        private int _months;
        private int _days;
        private int _hours;
        private int _minutes;
        private int _seconds;
        private int _milliseconds;

        // Initializes a new DateTimeSpan from the given number of years, months, days, hours, minutes, seconds and milliseconds.
        public DateTimeSpan(int years, int months, int days, int hours, int minutes, int seconds, int milliseconds)
            : this()
        {
            // The : this() call zero-fills every field first, which a struct constructor needs
            // before it may call property setters.
            Years = years;
            Months = months;
            Days = days;
            Hours = hours;
            Minutes = minutes;
            Seconds = seconds;
            Milliseconds = milliseconds;
        }

        // The number of  years
        public int Years
        {
            get { return _years; }
            private set { _years = value; }
        }

        // The number of months.
        public int Months
        {
            get { return _months; }
            private set { _months = value; }
        }

        //The number of days
        public int Days
        {
            get { return _days; }
            private set { _days = value; }
        }

        // The number of hours.
        public int Hours
        {
            get { return _hours; }
            private set { _hours = value; }
        }

        // The number of minutes.
        public int Minutes
        {
            get { return _minutes; }
            private set { _minutes = value; }
        }

        // The number of seconds.
        public int Seconds
        {
            get { return _seconds; }
            private set { _seconds = value; }
        }

        // The number of milliseconds.
        public int Milliseconds
        {
            get { return _milliseconds; }
            private set { _milliseconds = value; }
        }


        // Calculates the difference between two dates, with the resolution of years, months, days, hours, minutes, seconds and milliseconds.
        public static DateTimeSpan CompareDates(DateTime date1, DateTime date2)
        {
            // Swapping reversed arguments makes the input order irrelevant and keeps every
            // component zero or positive.
            if (date2 < date1)
            {
                var sub = date1;
                date1 = date2;
                date2 = sub;
            }

            DateTime current = date1;
            int years = 0;
            int months = 0;
            int days = 0;

            Phase phase = Phase.Years;
            DateTimeSpan span = new DateTimeSpan();
            // The start day is kept because AddYears and AddMonths clamp to the last day of a
            // shorter month, and the Months phase uses it to win back the lost days.
            int startDay = current.Day;

            while (phase != Phase.Done)
            {
                switch (phase)
                {
                    case Phase.Years:
                        // Each test adds years + 1 to the unchanged start rather than stepping one
                        // year at a time, so a clamp in one step does not carry into the next.
                        if (current.AddYears(years + 1) > date2)
                        {
                            phase = Phase.Months;
                            current = current.AddYears(years);
                        }
                        else
                        {
                            years++;
                        }
                        break;
                    case Phase.Months:
                        if (current.AddMonths(months + 1) > date2)
                        {
                            phase = Phase.Days;
                            current = current.AddMonths(months);
                            // Example: from 2020-02-29, one year lands on 2021-02-28 and one more
                            // month gives 2021-03-28; 29 fits March, so if 2021-03-29 is not past
                            // date2 the date moves on to the 29th.
                            if (current.Day < startDay)
                            {
                                if (startDay <= DateTime.DaysInMonth(current.Year, current.Month)
                                    && current.AddDays(startDay - current.Day) <= date2)
                                {
                                    current = current.AddDays(startDay - current.Day);
                                }
                            }
                        }
                        else
                        {
                            months++;
                        }
                        break;
                    case Phase.Days:
                        if (current.AddDays(days + 1) > date2)
                        {
                            current = current.AddDays(days);
                            var timespan = date2 - current;
                            // Less than a full day remains here, so Hours is 0 to 23. Example:
                            // 2020-01-31 10:00 to 2021-03-01 09:00 gives 1 year, 1 month (landing
                            // on 2021-02-28, since 31 does not fit February), 0 days and 23 hours.
                            span = new DateTimeSpan(years, months, days, timespan.Hours, timespan.Minutes, timespan.Seconds, timespan.Milliseconds);
                            phase = Phase.Done;
                        }
                        else
                        {
                            days++;
                        }
                        break;
                }
            }

            return span;
        }

        /// <summary>
        /// States of the CompareDates loop, visited in declared order; reaching Done ends the loop.
        /// </summary>
        private enum Phase
        {
            Years,
            Months,
            Days,
            Done
        }
    }
}
