/*
 * Keeps the state of a freehand drawing tool in static members: the selection byte, the start and
 * end anchors (bar index, price, date and time), the sub-graph name, the extension flags, the pen
 * style, the collected points and two mouse-down positions. All of it is shared by the whole
 * process, with one set for the type, and instances hold nothing. As a result, every FreeHandTool
 * value compares equal to every other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;



namespace Pelralix.TradeTiger.Chart
{
    public struct FreeHandTool
    {
        static byte IsSelected_;
        public static byte IsSelected
        {
            get { return FreeHandTool.IsSelected_; }
            set { FreeHandTool.IsSelected_ = value; }
        }
        static int Startindex_;
        public static int Startindex
        {
            get { return FreeHandTool.Startindex_; }
            set { FreeHandTool.Startindex_ = value; }
        }
        static int Endindex_;
        public static int Endindex
        {
            get { return FreeHandTool.Endindex_; }
            set { FreeHandTool.Endindex_ = value; }
        }
        static float StartPrice_;
        public static float StartPrice
        {

            get { return FreeHandTool.StartPrice_; }
            set { FreeHandTool.StartPrice_ = value; }
        }
        static float EndPrice_;
        public static float EndPrice
        {

            get { return FreeHandTool.EndPrice_; }
            set { FreeHandTool.EndPrice_ = value; }
        }
        /// <summary>
        /// These are plain public fields with no initializer, so they are null until assigned. The
        /// date and time are kept as strings and are not parsed or checked here.
        /// </summary>
        public static string StartDate;
        public static string EndDate;
        public static string StartTime;
        public static string EndTime;

        static string SubGraphName_;
        public static string SubGraphName
        {
            get { return FreeHandTool.SubGraphName_; }
            set { FreeHandTool.SubGraphName_ = value; }
        }
        static bool LeftExtension_;
        public static bool LeftExtension
        {
            get { return FreeHandTool.LeftExtension_; }
            set { FreeHandTool.LeftExtension_ = value; }
        }
        static bool RightExtension_;
        public static bool RightExtension
        {
            get { return FreeHandTool.RightExtension_; }
            set { FreeHandTool.RightExtension_ = value; }
        }
        /// <summary>
        /// The three-argument Color.FromArgb fixes alpha at 255, so the default pen is opaque with
        /// red 242, green 187 and blue 43. The style defaults to solid and the thickness to 1.
        /// </summary>
        public static System.Drawing.Color FreeHandColor = Color.FromArgb(242, 187, 43);
        public static System.Drawing.Drawing2D.DashStyle FreeHandStyle = DashStyle.Solid;
        /// <summary>
        /// The list is built once, when the type initializes. Callers add to it and clear it in
        /// place, and every reader sees the same list. Because it is a public field, assigning a
        /// new list replaces it for everyone.
        /// </summary>
        public static System.Collections.Generic.List<FreeHandPoints> LstPoint = new System.Collections.Generic.List<FreeHandPoints>();
        public static float FreeHandThickness = 1.0f;
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// With no instance fields, base.Equals returns true for any other FreeHandTool and false
        /// for null or for other types.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is FreeHandTool))
            {
                return false;
            }


            return base.Equals(obj);

        }
        public static bool operator ==(FreeHandTool FreeHandTool1, FreeHandTool FreeHandTool2)
        {
            return FreeHandTool1.Equals(FreeHandTool2);
        }
        public static bool operator !=(FreeHandTool FreeHandTool1, FreeHandTool FreeHandTool2)
        {
            return !FreeHandTool1.Equals(FreeHandTool2);
        }


        /// <summary>
        /// Both mouse-down points are System.Drawing.Point values and hold (0,0) until set. Nothing
        /// here relates them to Startindex or Endindex.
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
