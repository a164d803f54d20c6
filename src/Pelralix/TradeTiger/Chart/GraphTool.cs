/*
 * Holds the chart's current interaction mode in static state, made of a cursor, an IndicatorType
 * and a name string, which ChangeAction sets together. It also declares small serializable
 * classes: Indicator carries a tool type, PGGeneral carries a background colour and a font with
 * component-model attributes, and Line holds two points. The mode starts as IndicatorType.Select
 * with the default cursor until ChangeAction or a setter changes it.
 */
using A;
using Pelralix.TradeTiger.Global;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public struct GraphTool
    {
        static IndicatorType indicatortype = IndicatorType.Select;
        static string graphtwname;
        static Cursor graphcursor = Cursors.Default;


        /// <summary>
        /// Assigns the name, the cursor and the type in that order. The method only stores values
        /// and does not apply the cursor to any control or raise any notification.
        /// </summary>
        public static void ChangeAction(Cursor GraphCursor, IndicatorType indicatorType, string GraphTWName)
        {
            GraphTool.GraphTWName = GraphTWName;
            GraphTool.GraphCursor = GraphCursor;
            GraphTool.indicatorType = indicatorType;
        }

        /// <summary>
        /// Works like the overload above but leaves GraphTWName at whatever it last held, so a name
        /// from an earlier call carries over.
        /// </summary>
        public static void ChangeAction(Cursor GraphCursor, IndicatorType indicatorType)
        {
            GraphTool.GraphCursor = GraphCursor;
            GraphTool.indicatorType = indicatorType;
        }
        public static Cursor GraphCursor { get { return graphcursor; } set { graphcursor = value; } }
        public static IndicatorType indicatorType { get { return indicatortype; } set { indicatortype = value; } }
        public static string GraphTWName { get { return graphtwname; } set { graphtwname = value; } }



        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is GraphTool))
                return false;
            else
                return base.Equals(obj);
        }

        public static bool operator ==(GraphTool GraphTool1, GraphTool GraphTool2)
        {
            return GraphTool1.Equals(GraphTool2);
        }

        public static bool operator !=(GraphTool GraphTool1, GraphTool GraphTool2)
        {
            return !GraphTool1.Equals(GraphTool2);
        }
    }

    #region PG General & PG Category
    [Serializable()]
    public class Indicator
    {
        public Constants.ToolType toolType;

    }

    [Serializable()]
    public class PGGeneral
    {
        private Color bgcolor = Color.White;
        /// <summary>
        /// Each PGGeneral instance builds its own Font, 8 points and bold, with the family name
        /// supplied by JJG.A.
        /// </summary>
        private Font font = new Font(JJG.A(46961), 8f, FontStyle.Bold);

        /// <summary>
        /// Description and Category are read by component-model consumers such as PropertyGrid; the
        /// Font property below has neither attribute.
        /// </summary>
        [System.ComponentModel.Description("Choose Color")]
        [System.ComponentModel.Category("[Properties]")]
        public Color BGColor
        {
            get { return this.bgcolor; }
            set { this.bgcolor = value; }
        }

        public Font Font
        {
            get { return this.font; }
            set { this.font = value; }
        }
    }

    [Serializable()]
    public class Line
    {
        private System.Drawing.Point start;
        private System.Drawing.Point end;

        public Line(System.Drawing.Point start, System.Drawing.Point end)
        {
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// Point is a value type, so Start returns a copy. To move an end, assign a whole new Point
        /// rather than changing Start.X.
        /// </summary>
        public System.Drawing.Point Start
        {
            get { return start; }
            set { start = value; }
        }

        public System.Drawing.Point End
        {
            get { return end; }
            set { end = value; }
        }
    }
    #endregion
}
