using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Every member is static, so all Fibonacci arc tools share one colour, style, selection, set
    /// of positions and level series.
    /// </summary>
    public struct FibArcTool
    {
        /// <summary>
        /// No initialisers, so colour is empty, style is solid, thickness is zero and all flags
        /// start false until assigned.
        /// </summary>
        static Color _FibArcColor;
        static DashStyle _FibArcLineStyle;
        static float _FibArcLineThickness;
        static bool _Snap2Price;
        static bool _ShowPrice;
        static bool _ShowPercent;
        /// <summary>
        /// The arc series list is created here, so it starts empty.
        /// </summary>
        static List<float> _ArcFibSeries = new List<float>();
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

        public static Color FibArcColor
        {
            get { return _FibArcColor; }
            set { _FibArcColor = value; }
        }

        public static DashStyle FibArcLineStyle
        {
            get { return _FibArcLineStyle; }
            set { _FibArcLineStyle = value; }
        }

        public static float FibArcLineThickness
        {
            get { return _FibArcLineThickness; }
            set { _FibArcLineThickness = value; }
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
            get { return _ShowPrice; }
            set { _ShowPrice = value; }
        }

        public static bool ShowPercent
        {
            get { return _ShowPercent; }
            set { _ShowPercent = value; }
        }

        /// <summary>
        /// Gives out the shared list itself, not a copy, so any change a caller makes is seen by
        /// every user of the tool.
        /// </summary>
        public static List<float> ArcFibSeries
        {
            get { return _ArcFibSeries; }
        }

        /// <summary>
        /// The new values replace the old ones rather than being added to them.
        /// </summary>
        public static void AddArcFibSeries(List<float> series)
        {
            _ArcFibSeries.Clear();
            _ArcFibSeries.AddRange(series);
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
            // With all state static, two FibArcTool values always compare equal, and only the type
            // test can make this false.
            if (obj is FibArcTool)
                return base.Equals(obj);
            else
                return false;
        }

        /// <summary>
        /// Detects the two objects are equal.
        /// </summary>
        /// <param name="FibArcLineTool1">First Fibonacci object.</param>
        /// <param name="FibArcLineTool2">Second Fibonacci object.</param>
        /// <returns>Returns whether the given objects are equal.</returns>
        public static bool operator ==(FibArcTool FibArcLineTool1, FibArcTool FibArcLineTool2)
        {
            // Always true for two FibArcTool values, since they carry no instance data.
            return FibArcLineTool1.Equals(FibArcLineTool2);
        }

        /// <summary>
        /// Detects if both the given objects are not equal. 
        /// </summary>
        /// <param name="FibArcLineTool1">First Fibonacci object.</param>
        /// <param name="FibArcLineTool2">Second Fibonacci object.</param>
        /// <returns>Returns whether the given objects are not equal.</returns> 
        public static bool operator !=(FibArcTool FibArcLineTool1, FibArcTool FibArcLineTool2)
        {
            return !FibArcLineTool1.Equals(FibArcLineTool2);
        }

    }
}
