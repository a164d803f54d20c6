/*
 * Holds the state of a trend line drawing as static members: the selection byte, the start and end
 * anchors (bar index, price, date and time), the sub-graph name, the extension and snap flags, the
 * pen colour, style and thickness, and two mouse-down positions. There is one trend line state per
 * process, shared by every caller. TrendLineTool values hold no data, so they all compare equal.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;



namespace Pelralix.TradeTiger.Chart
{
    public partial struct TrendLineTool
    {
        /// <summary>
        /// A byte rather than a bool, so more than two values can be stored. This code does not
        /// interpret it.
        /// </summary>
        static byte IsSelected_;
        public static byte IsSelected
        {
            get { return TrendLineTool.IsSelected_; }
            set { TrendLineTool.IsSelected_ = value; }
        }
        /// <summary>
        /// The start and end indexes and prices are separate fields with no ordering rule here, so
        /// a start after the end is stored as given.
        /// </summary>
        static int Startindex_;
        public static int Startindex
        {
            get { return TrendLineTool.Startindex_; }
            set { TrendLineTool.Startindex_ = value; }
        }
        static int Endindex_;
        public static int Endindex
        {
            get { return TrendLineTool.Endindex_; }
            set { TrendLineTool.Endindex_ = value; }
        }
        static float StartPrice_;
        public static float StartPrice
        {

            get { return TrendLineTool.StartPrice_; }
            set { TrendLineTool.StartPrice_ = value; }
        }
        static float EndPrice_;
        public static float EndPrice
        {

            get { return TrendLineTool.EndPrice_; }
            set { TrendLineTool.EndPrice_ = value; }
        }
        /// <summary>
        /// These public fields have no initializer and stay null until assigned. The strings are
        /// not parsed.
        /// </summary>
        public static string StartDate;
        public static string EndDate;
        public static string StartTime;
        public static string EndTime;

        static string SubGraphName_;
        public static string SubGraphName
        {
            get { return TrendLineTool.SubGraphName_; }
            set { TrendLineTool.SubGraphName_ = value; }
        }
        static bool LeftExtension_;
        public static bool LeftExtension
        {
            get { return TrendLineTool.LeftExtension_; }
            set { TrendLineTool.LeftExtension_ = value; }
        }
        static bool RightExtension_;
        public static bool RightExtension
        {
            get { return TrendLineTool.RightExtension_; }
            set { TrendLineTool.RightExtension_ = value; }
        }
        /// <summary>
        /// The three-argument FromArgb fixes alpha at 255, so the default trend colour is opaque
        /// red 242, green 187, blue 43. The line defaults to solid with thickness 1.
        /// </summary>
        static Color TrendColor_ = Color.FromArgb(242, 187, 43);
        public static Color TrendColor
        {
            get { return TrendLineTool.TrendColor_; }
            set { TrendLineTool.TrendColor_ = value; }
        }
        static DashStyle TrendStyle_ = DashStyle.Solid;
        public static DashStyle TrendStyle
        {
            get { return TrendLineTool.TrendStyle_; }
            set { TrendLineTool.TrendStyle_ = value; }
        }
        static float TrendThickness_ = 1.0f;
        public static float TrendThickness
        {
            get { return TrendLineTool.TrendThickness_; }
            set { TrendLineTool.TrendThickness_ = value; }
        }
        /// <summary>
        /// The explicit false matches the default for bool.
        /// </summary>
        static bool Snap2Price_=false;
        public static bool Snap2Price
        {
            get { return TrendLineTool.Snap2Price_; }
            set { TrendLineTool.Snap2Price_ = value; }
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// ValueType.Equals has no instance fields to compare, so it returns true for any
        /// TrendLineTool and false for null or other types.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TrendLineTool))
            {
                return false;
            }


            return base.Equals(obj);

        }
        /// <summary>
        /// Equals(object) boxes the right operand, so == always returns true and != always returns
        /// false.
        /// </summary>
        public static bool operator ==(TrendLineTool TrendLineTool1, TrendLineTool TrendLineTool2)
        {
            return TrendLineTool1.Equals(TrendLineTool2);
        }
        public static bool operator !=(TrendLineTool TrendLineTool1, TrendLineTool TrendLineTool2)
        {
            return !TrendLineTool1.Equals(TrendLineTool2);
        }


        /// <summary>
        /// Both points start at (0,0). Nothing here ties them to Startindex, Endindex or the
        /// prices.
        /// </summary>
        static System.Drawing.Point FirstMouseDownPoint_;
        public static System.Drawing.Point FirstMouseDownPoint
        {
            get { return FirstMouseDownPoint_; }
            set { FirstMouseDownPoint_ = value; }
        }

        static System.Drawing.Point SecondMouseDownPoint_;
        public static System.Drawing.Point SecondMouseDownPoint
        {
            get { return SecondMouseDownPoint_; }
            set { SecondMouseDownPoint_ = value; }
        }
    }
}
