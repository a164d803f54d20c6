/*
 * Keeps one shared set of line settings and anchors in static fields: colour, dash style,
 * thickness, three display flags, a list of float levels, and a start and an end anchor, each
 * given as a bar index, a price and date and time strings. Its shape follows
 * FibonacciExtensionTool without the retrace anchor. The two types keep separate storage, so
 * changing one never affects the other. Properties store values without checks.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    public struct ReTracementLineTool
    {
        static Color retracementcolor;
        static DashStyle retracementlinestyle;
        static float retracementlinethickness;
        static bool snap2price;
        static bool showprice;
        static bool showpercent;
        /// <summary>
        /// Allocated once here and never reassigned, so the reference returned by
        /// RetacementFibSeries stays valid and always reflects the current levels.
        /// </summary>
        static List<float> retacementfibseries = new List<float>();
        /// <summary>
        /// Stored as a byte, so any value from 0 to 255 is accepted, and no meaning is attached to
        /// particular values here.
        /// </summary>
        static byte isselected;
        /// <summary>
        /// Index, price, date and time for each anchor are independent statics, and nothing ties
        /// them together when only one of them is written.
        /// </summary>
        static int startindex;
        static int endindex;
        static float startprice;
        static float endprice;
        static string subgraphname;
        static string startdate;
        static string enddate;
        static string starttime;
        static string endtime;

        public static Color RetracementColor { get { return ReTracementLineTool.retracementcolor; } set { ReTracementLineTool.retracementcolor = value; } }
        public static DashStyle RetracementLineStyle { get { return ReTracementLineTool.retracementlinestyle; } set { ReTracementLineTool.retracementlinestyle = value; } }
        public static float RetracementLineThickness { get { return ReTracementLineTool.retracementlinethickness; } set { ReTracementLineTool.retracementlinethickness = value; } }
        public static byte IsSelected { get { return ReTracementLineTool.isselected; } set { ReTracementLineTool.isselected = value; } }
        public static int Startindex { get { return ReTracementLineTool.startindex; } set { ReTracementLineTool.startindex = value; } }
        public static int Endindex { get { return ReTracementLineTool.endindex; } set { ReTracementLineTool.endindex = value; } }
        public static float StartPrice { get { return ReTracementLineTool.startprice; } set { ReTracementLineTool.startprice = value; } }
        public static float EndPrice { get { return ReTracementLineTool.endprice; } set { ReTracementLineTool.endprice = value; } }
        public static string SubGraphName { get { return ReTracementLineTool.subgraphname; } set { ReTracementLineTool.subgraphname = value; } }
        public static string StartDate { get { return ReTracementLineTool.startdate; } set { ReTracementLineTool.startdate = value; } }
        public static string EndDate { get { return ReTracementLineTool.enddate; } set { ReTracementLineTool.enddate = value; } }
        public static string StartTime { get { return ReTracementLineTool.starttime; } set { ReTracementLineTool.starttime = value; } }
        public static string EndTime { get { return ReTracementLineTool.endtime; } set { ReTracementLineTool.endtime = value; } }

        public static bool Snap2Price { get { return ReTracementLineTool.snap2price; } set { ReTracementLineTool.snap2price = value; } }
        public static bool ShowPrice { get { return ReTracementLineTool.showprice; } set { ReTracementLineTool.showprice = value; } }
        public static bool ShowPercent { get { return ReTracementLineTool.showpercent; } set { ReTracementLineTool.showpercent = value; } }
        /// <summary>
        /// Returns the stored list itself, so edits made through it change the shared levels
        /// directly.
        /// </summary>
        public static List<float> RetacementFibSeries { get { return ReTracementLineTool.retacementfibseries; } }

        /// <summary>
        /// Empties the list, then appends series in order, keeping duplicates; for example, stored
        /// [0.236, 0.382] with series [0.5, 0.5] gives [0.5, 0.5]. A null series throws from
        /// AddRange after the list has already been cleared.
        /// </summary>
        public static void AddRetracementFibSeries(List<float> series)
        {
            ReTracementLineTool.RetacementFibSeries.Clear();
            ReTracementLineTool.RetacementFibSeries.AddRange(series);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // All data is static, so no tool state takes part in this comparison; the check only
            // rejects null and values of other types.
            if (!(obj is ReTracementLineTool))
                return false;
            else
                return base.Equals(obj);
        }

        /// <summary>
        /// Both operators forward to Equals and return the same answer.
        /// </summary>
        public static bool operator ==(ReTracementLineTool ReTracementLineTool1, ReTracementLineTool ReTracementLineTool2)
        {
            return ReTracementLineTool1.Equals(ReTracementLineTool2);
        }

        public static bool operator !=(ReTracementLineTool ReTracementLineTool1, ReTracementLineTool ReTracementLineTool2)
        {
            return !ReTracementLineTool1.Equals(ReTracementLineTool2);
        }
    }
}
