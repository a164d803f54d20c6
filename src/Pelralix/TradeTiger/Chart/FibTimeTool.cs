/*
 * Holds the styling, selection flag and anchor points of one chart time tool in static fields, so
 * every FibTimeTool value, including a default one, reads and writes the same shared state. Color,
 * dash style, thickness, start and end bar indexes and prices, sub-graph name, and start and end
 * date and time strings are plain get/set pairs with no checks. The integer series list is
 * replaced as a whole through AddFibTimeSeries, while the FibTimeSeries getter hands out that same
 * list object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;


namespace Pelralix.TradeTiger.Chart
{
    public struct FibTimeTool
    {
        static Color _FibTimeColor;
        static DashStyle _FibTimeLineStyle;
        static float _FibTimeLineThickness;
        static bool _Snap2Price;
        static bool _ShowPrice;
        static bool _ShowPercent;
        /// <summary>
        /// This list is created once here and shared by all callers.
        /// </summary>
        static List<int> _FibTimeSeries = new List<int>();
        private static byte _IsSelected;

        /// <summary>
        /// Anchor indexes, prices and date/time strings are stored exactly as given; nothing here
        /// checks that start comes before end or that the strings parse.
        /// </summary>
        private static int _startIndex;
        private static int _endIndex;
        private static float _startPrice;
        private static float _endPrice;
        private static string _subGraphName;
        private static string _startDate;
        private static string _endDate;
        private static string _startTime;
        private static string _endTime;

        public static Color FibTimeColor
        {
            get { return _FibTimeColor; }
            set { _FibTimeColor = value; }
        }

        public static DashStyle FibTimeLineStyle
        {
            get { return _FibTimeLineStyle; }
            set { _FibTimeLineStyle = value; }
        }

        public static float FibTimeLineThickness
        {
            get { return _FibTimeLineThickness; }
            set { _FibTimeLineThickness = value; }
        }

        public static byte IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; }
        }

        public static int Startindex
        {
            get { return _startIndex; }
            set { _startIndex = value; }

        }

        public static int Endindex
        {
            get { return _endIndex; }
            set { _endIndex = value; }
        }

        public static float StartPrice
        {
            get { return _startPrice; }
            set { _startPrice = value; }
        }

        public static float EndPrice
        {
            get { return _endPrice; }
            set { _endPrice = value; }
        }

        public static string SubGraphName
        {
            get { return _subGraphName; }
            set { _subGraphName = value; }
        }

        public static string StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public static string EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public static string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public static string EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        public static bool ShowPrice
        {
            get { return _ShowPrice; }
            set { _ShowPrice = value; }
        }

        public static bool ShowPercent
        {
            get { return _ShowPercent; }
            set { _ShowPercent = value; }
        }

        /// <summary>
        /// Returns the shared list itself, not a copy, so edits made through it are seen by every
        /// caller and are lost on the next AddFibTimeSeries.
        /// </summary>
        public static List<int> FibTimeSeries
        {
            get { return _FibTimeSeries; }
        }

        /// <summary>
        /// The old entries are cleared before the new series is added, so the result holds only the
        /// given series.
        /// </summary>
        public static void AddFibTimeSeries(List<int> series)
        {
            // Because the list is cleared before AddRange, passing FibTimeSeries itself leaves it
            // empty, and a null series makes AddRange throw ArgumentNullException with the list
            // already emptied.
            _FibTimeSeries.Clear();
            _FibTimeSeries.AddRange(series);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Any FibTimeTool equals any other, because the struct has no instance fields for
        /// ValueType.Equals to compare; null or another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is FibTimeTool)
                return base.Equals(obj);
            else
                return false;
        }

        /// <summary>
        /// Both operators defer to Equals, so == is true and != is false for every pair of values.
        /// </summary>
        public static bool operator ==(FibTimeTool FibTimeLineTool1, FibTimeTool FibTimeLineTool2)
        {
            return FibTimeLineTool1.Equals(FibTimeLineTool2);
        }

        public static bool operator !=(FibTimeTool FibTimeLineTool1, FibTimeTool FibTimeLineTool2)
        {
            return !FibTimeLineTool1.Equals(FibTimeLineTool2);
        }
    }
}
