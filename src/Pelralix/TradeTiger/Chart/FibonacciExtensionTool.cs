/*
 * Keeps one shared set of drawing settings and anchor points in static fields: dash style,
 * thickness, colour, three display flags, a list of float levels, and start, end and retrace
 * anchors, each given as a bar index, a price and date and time strings. Callers read and write
 * the static properties directly, so there is one such set per application domain and no struct
 * instance holds data. Values are stored as given. Nothing here checks ranges, puts the start
 * before the end, or parses the date and time strings.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    public struct FibonacciExtensionTool
    {
        static DashStyle fiblinestyle;
        static float fiblinethickness;
        static Color retracementcolor;
        static bool snap2price;
        static bool showprice;
        static bool showpercent;
        /// <summary>
        /// Created once by this initializer and never reassigned, so a reference taken from
        /// RetacementFibSeries stays the same list object and always shows the current levels.
        /// </summary>
        static List<float> retacementfibseries = new List<float>();
        /// <summary>
        /// Held as a byte rather than a bool, so any value from 0 to 255 is accepted, and this code
        /// gives no meaning to particular values.
        /// </summary>
        static byte isselected;
        static int startindex;
        static int endindex;
        static float startprice;
        static float endprice;
        /// <summary>
        /// The third anchor, together with RetraceIndex, RetDate and RetTime, is set on its own,
        /// and nothing keeps it consistent with the start and end anchors.
        /// </summary>
        static float retraceprice;
        static int retraceindex;
        static string subgraphname;
        static string startdate;
        static string enddate;
        static string starttime;
        static string endtime;
        static string retdate;
        static string rettime;

        public static DashStyle FibLineStyle { get { return FibonacciExtensionTool.fiblinestyle; } set { FibonacciExtensionTool.fiblinestyle = value; } }
        public static float FibLineThickness { get { return FibonacciExtensionTool.fiblinethickness; } set { FibonacciExtensionTool.fiblinethickness = value; } }
        public static Color RetracementColor { get { return FibonacciExtensionTool.retracementcolor; } set { FibonacciExtensionTool.retracementcolor = value; } }
        public static byte IsSelected { get { return FibonacciExtensionTool.isselected; } set { FibonacciExtensionTool.isselected = value; } }
        public static int Startindex { get { return FibonacciExtensionTool.startindex; } set { FibonacciExtensionTool.startindex = value; } }
        public static int Endindex { get { return FibonacciExtensionTool.endindex; } set { FibonacciExtensionTool.endindex = value; } }
        public static float StartPrice { get { return FibonacciExtensionTool.startprice; } set { FibonacciExtensionTool.startprice = value; } }
        public static float EndPrice { get { return FibonacciExtensionTool.endprice; } set { FibonacciExtensionTool.endprice = value; } }
        public static float RetracePrice { get { return FibonacciExtensionTool.retraceprice; } set { FibonacciExtensionTool.retraceprice = value; } }
        public static int RetraceIndex { get { return FibonacciExtensionTool.retraceindex; } set { FibonacciExtensionTool.retraceindex = value; } }
        public static string SubGraphName { get { return FibonacciExtensionTool.subgraphname; } set { FibonacciExtensionTool.subgraphname = value; } }
        public static string StartDate { get { return FibonacciExtensionTool.startdate; } set { FibonacciExtensionTool.startdate = value; } }
        public static string EndDate { get { return FibonacciExtensionTool.enddate; } set { FibonacciExtensionTool.enddate = value; } }
        public static string StartTime { get { return FibonacciExtensionTool.starttime; } set { FibonacciExtensionTool.starttime = value; } }
        public static string EndTime { get { return FibonacciExtensionTool.endtime; } set { FibonacciExtensionTool.endtime = value; } }
        public static string RetDate { get { return FibonacciExtensionTool.retdate; } set { FibonacciExtensionTool.retdate = value; } }
        public static string RetTime { get { return FibonacciExtensionTool.rettime; } set { FibonacciExtensionTool.rettime = value; } }

        public static bool Snap2Price { get { return FibonacciExtensionTool.snap2price; } set { FibonacciExtensionTool.snap2price = value; } }
        public static bool ShowPrice { get { return FibonacciExtensionTool.showprice; } set { FibonacciExtensionTool.showprice = value; } }
        public static bool ShowPercent { get { return FibonacciExtensionTool.showpercent; } set { FibonacciExtensionTool.showpercent = value; } }
        /// <summary>
        /// Returns the live list itself, not a copy, so callers can add or remove levels through
        /// it; only the reference cannot be swapped.
        /// </summary>
        public static List<float> RetacementFibSeries { get { return FibonacciExtensionTool.retacementfibseries; } }

        /// <summary>
        /// Replaces the stored levels with the contents of series, keeping their order and
        /// duplicates; for example, stored [0.5] followed by series [0.618, 1, 1.618] leaves
        /// exactly [0.618, 1, 1.618]. Because Clear runs first, a null series empties the list
        /// before AddRange throws ArgumentNullException, and passing the stored list itself leaves
        /// it empty.
        /// </summary>
        public static void AddRetracementFibSeries(List<float> series)
        {
            FibonacciExtensionTool.RetacementFibSeries.Clear();
            FibonacciExtensionTool.RetacementFibSeries.AddRange(series);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // All tool data is static, so no stored setting takes part in this comparison; the
            // type check only rejects null and values of other types.
            if (!(obj is FibonacciExtensionTool))
                return false;
            else
                return base.Equals(obj);
        }

        /// <summary>
        /// Both operators hand off to Equals, boxing the right-hand value, so they give the same
        /// answer as Equals.
        /// </summary>
        public static bool operator ==(FibonacciExtensionTool FibonacciExtensionTool1, FibonacciExtensionTool FibonacciExtensionTool2)
        {
            return FibonacciExtensionTool1.Equals(FibonacciExtensionTool2);
        }

        public static bool operator !=(FibonacciExtensionTool FibonacciExtensionTool1, FibonacciExtensionTool FibonacciExtensionTool2)
        {
            return !FibonacciExtensionTool1.Equals(FibonacciExtensionTool2);
        }
    }
}
