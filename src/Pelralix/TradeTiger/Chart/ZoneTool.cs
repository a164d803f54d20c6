/*
 * Keeps one shared zone definition in static fields. It holds a start and end anchor as bar index,
 * price and date and time strings, plus a height and width. It also holds border style, thickness
 * and colour, a fill colour and opacity, a type string, and snap and extension flags. A separate
 * drag-line anchor pair has its own indices, prices, dates and times. Two public static strings,
 * RightExtnLimitDate and RightExtnLimitTime, sit beside these as plain fields. Every property
 * stores what it is given without checks, and no member derives one value from another.
 */
using A;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    public struct ZoneTool
    {
        static byte isselected;
        static int startindex;
        static int endindex;
        static float startprice;
        static float endprice;
        /// <summary>
        /// Height and Width are stored independently of the start and end prices and indices, and
        /// nothing here recomputes them when an anchor moves.
        /// </summary>
        static float height;
        static float width;
        static string subgraphname;
        static string startdate;
        static string enddate;
        static string starttime;
        static string endtime;
        static DashStyle zborderstyle;
        static float zborderthickness;
        /// <summary>
        /// Kept as free text, and no set of allowed values is enforced here.
        /// </summary>
        static string zonetype;
        static bool zonesnap2price;
        /// <summary>
        /// The drag-line anchors form a second pair, separate from Startindex, Endindex, StartPrice
        /// and EndPrice, so writing one pair leaves the other untouched.
        /// </summary>
        static int draglinestartindex;
        static int draglineendindex;
        static string draglinestartdate;
        static string draglineenddate;
        static string draglinestarttime;
        static string draglineendtime;
        static float draglinestartprice;
        static float draglineendprice;

        /// <summary>
        /// These are public fields rather than properties. The type initializer sets both once from
        /// the same JJG.A argument, so they start out holding the same string, and any caller may
        /// overwrite either afterwards.
        /// </summary>
        public static string RightExtnLimitDate = JJG.A(5219);
        public static string RightExtnLimitTime = JJG.A(5219);

        static Color zbordercolor;
        static Color toolcolor;
        /// <summary>
        /// Stored as a float with no clamping, so any range the drawing code expects is not
        /// enforced here.
        /// </summary>
        static float zoneopacity;
        static bool zonerightextn;
        /// <summary>
        /// Left and right extension are separate flags, so both, one or neither may be set at once.
        /// </summary>
        static bool zoneleftextn;
        static bool withborder;

        public static byte IsSelected { get { return ZoneTool.isselected; } set { ZoneTool.isselected = value; } }
        public static int Startindex { get { return ZoneTool.startindex; } set { ZoneTool.startindex = value; } }
        public static int Endindex { get { return ZoneTool.endindex; } set { ZoneTool.endindex = value; } }
        public static float StartPrice { get { return ZoneTool.startprice; } set { ZoneTool.startprice = value; } }
        public static float EndPrice { get { return ZoneTool.endprice; } set { ZoneTool.endprice = value; } }
        public static float Height { get { return ZoneTool.height; } set { ZoneTool.height = value; } }
        public static float Width { get { return ZoneTool.width; } set { ZoneTool.width = value; } }
        public static string SubGraphName { get { return ZoneTool.subgraphname; } set { ZoneTool.subgraphname = value; } }
        public static string StartDate { get { return ZoneTool.startdate; } set { ZoneTool.startdate = value; } }
        public static string EndDate { get { return ZoneTool.enddate; } set { ZoneTool.enddate = value; } }
        public static string StartTime { get { return ZoneTool.starttime; } set { ZoneTool.starttime = value; } }
        public static string EndTime { get { return ZoneTool.endtime; } set { ZoneTool.endtime = value; } }
        public static DashStyle zBorderStyle { get { return ZoneTool.zborderstyle; } set { ZoneTool.zborderstyle = value; } }
        public static float zBorderThickness { get { return ZoneTool.zborderthickness; } set { ZoneTool.zborderthickness = value; } }
        public static string ZoneType { get { return ZoneTool.zonetype; } set { ZoneTool.zonetype = value; } }
        public static bool ZoneSnap2Price { get { return ZoneTool.zonesnap2price; } set { ZoneTool.zonesnap2price = value; } }
        public static int dragLineStartIndex { get { return ZoneTool.draglinestartindex; } set { ZoneTool.draglinestartindex = value; } }
        public static int dragLineEndIndex { get { return ZoneTool.draglineendindex; } set { ZoneTool.draglineendindex = value; } }
        public static string dragLineStartDate { get { return ZoneTool.draglinestartdate; } set { ZoneTool.draglinestartdate = value; } }
        public static string dragLineEndDate { get { return ZoneTool.draglineenddate; } set { ZoneTool.draglineenddate = value; } }
        public static string dragLineStartTime { get { return ZoneTool.draglinestarttime; } set { ZoneTool.draglinestarttime = value; } }
        public static string dragLineEndTime { get { return ZoneTool.draglineendtime; } set { ZoneTool.draglineendtime = value; } }
        public static float dragLineStartPrice { get { return ZoneTool.draglinestartprice; } set { ZoneTool.draglinestartprice = value; } }
        public static float dragLineEndPrice { get { return ZoneTool.draglineendprice; } set { ZoneTool.draglineendprice = value; } }
        

        public static Color zBorderColor { get { return zbordercolor; } set { zbordercolor = value; } }
        public static Color ToolColor { get { return toolcolor; } set { toolcolor = value; } }
        public static float ZoneOpacity { get { return zoneopacity; } set { zoneopacity = value; } }
        public static bool ZoneRightExtn { get { return zonerightextn; } set { zonerightextn = value; } }
        public static bool ZoneLeftExtn { get { return zoneleftextn; } set { zoneleftextn = value; } }
        public static bool WithBorder { get { return withborder; } set { withborder = value; } }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equality involves no zone data because it all lives in statics; only null and other
        /// types are told apart.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ZoneTool))
                return false;
            else
                return base.Equals(obj);
        }

        /// <summary>
        /// Both operators forward to Equals, so they always agree with it.
        /// </summary>
        public static bool operator ==(ZoneTool ZoneTool1, ZoneTool ZoneTool2)
        {
            return ZoneTool1.Equals(ZoneTool2);
        }

        public static bool operator !=(ZoneTool ZoneTool1, ZoneTool ZoneTool2)
        {
            return !ZoneTool1.Equals(ZoneTool2);
        }
    }
}
