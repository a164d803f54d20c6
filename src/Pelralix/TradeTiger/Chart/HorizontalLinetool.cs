/*
 * Stores the settings of a horizontal line tool as static members: its colour, dash style,
 * thickness, an index point and a graph name. One copy exists per process. The equality members
 * treat every HorizontalLineTool value as equal because the struct has no instance fields.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Pelralix.TradeTiger.Chart
{
    public partial struct HorizontalLineTool
    {

        /// <summary>
        /// The three-argument FromArgb sets alpha to 255, so the default line colour is opaque blue
        /// (0, 0, 255). It is drawn solid with thickness 1.
        /// </summary>
        static Color ToolColor_ = Color.FromArgb(0,0,255);
        public static Color ToolColor
        {
            get { return HorizontalLineTool.ToolColor_; }
            set { HorizontalLineTool.ToolColor_ = value; }
        }
        static DashStyle Style_ = DashStyle.Solid;
        public static DashStyle Style
        {
            get { return HorizontalLineTool.Style_; }
            set { HorizontalLineTool.Style_ = value; }
        }
        static float HorizontalThickness_ = 1.0f;
        public static float HorizontalThickness
        {
            get { return HorizontalLineTool.HorizontalThickness_; }
            set { HorizontalLineTool.HorizontalThickness_ = value; }
        }


        /// <summary>
        /// This is a public field, not a property. It starts at (0,0), and STGraphName starts as
        /// null until assigned.
        /// </summary>
        public static Point HorizontalindexPoint;
        static string STGraphName_;
        public static string STGraphName
        {
            get { return HorizontalLineTool.STGraphName_; }
            set { HorizontalLineTool.STGraphName_ = value; }
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// ValueType.Equals finds no instance fields to compare, so the result is true for any
        /// other HorizontalLineTool.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is HorizontalLineTool))
            {
                return false;
            }


            return base.Equals(obj);

        }
        public static bool operator ==(HorizontalLineTool HorizontalLineTool1, HorizontalLineTool HorizontalLineTool2)
        {
            return HorizontalLineTool1.Equals(HorizontalLineTool2);
        }
        public static bool operator !=(HorizontalLineTool HorizontalLineTool1, HorizontalLineTool HorizontalLineTool2)
        {
            return !HorizontalLineTool1.Equals(HorizontalLineTool2);
        }
    }
}
