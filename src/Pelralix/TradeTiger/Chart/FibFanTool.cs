using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// All members are static, so every Fibonacci fan tool shares one colour, style, selection, set
    /// of positions and fan series.
    /// </summary>
    public struct FibFanTool
    {
        /// <summary>
        /// The colour, style and thickness fields use the Retracement names even though they hold
        /// the fan tool's settings.
        /// </summary>
        static Color _RetracementColor;
        static DashStyle _RetracementLineStyle;
        static float _RetracementLineThickness;
        /// <summary>
        /// No initialisers, so the snap and label flags start false and the colour starts as an
        /// empty colour.
        /// </summary>
        static bool _Snap2Price;
        static bool _ShowPrice;
        static bool _ShowPercent;
        /// <summary>
        /// The fan series list is created here, so it starts empty.
        /// </summary>
        static List<float> _FanFibSeries = new List<float>();
        private static byte _IsSelected;

        private static int _startIndex;
        private static int _endIndex;
        private static float _startPrice;
        private static float _endPrice;
        private static string _subGraphName;
        private static string _startDate;
        private static string _endDate;
        private static string _startTime;
        private static string _endTime;

        public static Color RetracementColor
        {
            get { return _RetracementColor; }
            set { _RetracementColor = value; }
        }

        public static DashStyle RetracementLineStyle
        {
            get { return _RetracementLineStyle; }
            set { _RetracementLineStyle = value; }
        }

        public static float RetracementLineThickness
        {
            get { return _RetracementLineThickness; }
            set { _RetracementLineThickness = value; }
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

        public static bool Snap2Price
        {
            get { return _Snap2Price; }
            set { _Snap2Price = value; }

        }

        public static bool ShowPrice
        {
            get { return _ShowPrice;  }
            set { _ShowPrice = value;  }
        }

        public static bool ShowPercent
        {
            get { return _ShowPercent; }
            set { _ShowPercent = value; }
        }

        /// <summary>
        /// Exposes the shared list directly, so changes a caller makes to it are seen by every user
        /// of the fan tool.
        /// </summary>
        public static List<float> FanFibSeries
        {
            get { return _FanFibSeries; }
        }

        /// <summary>
        /// The existing entries are cleared first, so the list ends up holding only the given
        /// series.
        /// </summary>
        public static void AddFanFibSeries(List<float> series)
        {
            _FanFibSeries.Clear();
            _FanFibSeries.AddRange(series);
        }

        /// <summary>
        /// Returns the hashcode of the object. 
        /// </summary>
        /// <returns>Returns the hashcode of the object.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Detects if the object is equal to the given object. 
        /// </summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns>Returns a boolean indicating whether the object is equal to the given object.</returns>
        public override bool Equals(object obj)
        {
            // The struct has no instance fields, so any two FibFanTool values are equal and only
            // the type check can give false.
            if (obj is FibFanTool)
                return base.Equals(obj);
            else
                return false;
        }

        /// <summary>
        /// Detects the two objects are equal.
        /// </summary>
        /// <param name="ReTracementLineTool1">First Fibonacci object.</param>
        /// <param name="ReTracementLineTool2">Second Fibonacci object.</param>
        /// <returns>Returns whether the given objects are equal.</returns>
        public static bool operator ==(FibFanTool ReTracementLineTool1, FibFanTool ReTracementLineTool2)
        {
            // Always true for two FibFanTool values, and the != operator is therefore always
            // false.
            return ReTracementLineTool1.Equals(ReTracementLineTool2);
        }

        /// <summary>
        /// Detects if both the given objects are not equal. 
        /// </summary>
        /// <param name="ReTracementLineTool1">First Fibonacci object.</param>
        /// <param name="ReTracementLineTool2">Second Fibonacci object.</param>
        /// <returns>Returns whether the given objects are not equal.</returns> 
        public static bool operator !=(FibFanTool ReTracementLineTool1, FibFanTool ReTracementLineTool2)
        {
            return !ReTracementLineTool1.Equals(ReTracementLineTool2);
        }

    }
}
