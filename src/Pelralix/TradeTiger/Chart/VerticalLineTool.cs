/*
 * Stores the settings of a vertical line tool as static members: its bar index, colour, dash
 * style, thickness, graph name, and date and time strings. One shared copy exists per process, and
 * every VerticalLineTool value compares equal because the struct has no instance fields.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    public  partial struct VerticalLineTool
    {


        /// <summary>
        /// The index defaults to 0 until set. Nothing here keeps it consistent with vDate and
        /// vTime.
        /// </summary>
        static  int Verticalindex_;
        public static int Verticalindex
        {

            get { return VerticalLineTool.Verticalindex_; }
            set { VerticalLineTool.Verticalindex_ = value; }
        }

        /// <summary>
        /// The three-argument FromArgb sets alpha to 255, so the default line is opaque red (255,
        /// 0, 0). It is drawn solid with thickness 1.
        /// </summary>
        static Color ToolColor_ = Color.FromArgb(255, 0, 0);
        public static Color ToolColor
        {
            get { return VerticalLineTool.ToolColor_; }
            set { VerticalLineTool.ToolColor_ = value; }
        }
        static DashStyle Style_ = DashStyle.Solid;
        public static DashStyle Style
        {
            get { return VerticalLineTool.Style_; }
            set { VerticalLineTool.Style_ = value; }
        }
        static float Thickness_ = 1.0f;
        public static float Thickness
        {
            get { return VerticalLineTool.Thickness_; }
            set { VerticalLineTool.Thickness_ = value; }
        }
        static string STGraphName_ ;
        public static string STGraphName
        {
            get { return VerticalLineTool.STGraphName_; }
            set { VerticalLineTool.STGraphName_ = value; }
        }
        /// <summary>
        /// The date and time strings start as null and are not parsed here.
        /// </summary>
        static string vDate_;
        public static string vDate
        {
            get { return VerticalLineTool.vDate_; }
            set { VerticalLineTool.vDate_ = value; }
        }
        static string vTime_;
        public static string vTime
        {
            get { return VerticalLineTool.vTime_; }
            set { VerticalLineTool.vTime_ = value; }
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// With no instance fields, base.Equals returns true for any other VerticalLineTool and
        /// false for null or other types.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is VerticalLineTool))
            {
                return false;
            }


            return base.Equals(obj);

        }
        public static bool operator ==(VerticalLineTool VerticalLineTool1, VerticalLineTool VerticalLineTool2)
        {
            return VerticalLineTool1.Equals(VerticalLineTool2);
        }
        public static bool operator !=(VerticalLineTool VerticalLineTool1, VerticalLineTool VerticalLineTool2)
        {
            return !VerticalLineTool1.Equals(VerticalLineTool2);
        }
    }
}
