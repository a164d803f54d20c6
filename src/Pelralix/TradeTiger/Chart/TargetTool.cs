/*
 * Holds the state of a target tool: an index point, a selection byte, the sub-graph and graph
 * names, the start anchor (bar index, price, date and time), a tool type, a right-extension flag,
 * and the line colour and dash style. All of these are static and shared across the process. The
 * exception is IgniteToolThickness, an instance member. That makes it the only value that differs
 * between TargetTool copies and the only thing Equals compares.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using static Pelralix.TradeTiger.Global.Constants;


namespace Pelralix.TradeTiger.Chart
{
    public struct TargetTool
    {

        #region Targetsetting
        /// <summary>
        /// This public static field starts at (0,0) until set.
        /// </summary>
        public static System.Drawing.Point TargetToolindexPoint;
        static byte IsSelected_;
        public static byte IsSelected
        {
            get { return TargetTool.IsSelected_; }
            set { TargetTool.IsSelected_ = value; }
        }

        static string SubGraphName_;
        public static string SubGraphName
        {
            get { return TargetTool.SubGraphName_; }
            set { TargetTool.SubGraphName_ = value; }
        }
        static int Startindex_;
        public static int Startindex
        {
            get { return TargetTool.Startindex_; }
            set { TargetTool.Startindex_ = value; }
        }


        static float StartPrice_;
        public static float StartPrice
        {
            get { return TargetTool.StartPrice_; }
            set { TargetTool.StartPrice_ = value; }
        }

        static string StartDate_;
        public static string StartDate
        {
            get { return TargetTool.StartDate_; }
            set { TargetTool.StartDate_ = value; }
        }

        static string StartTime_;
        public static string StartTime
        {
            get { return TargetTool.StartTime_; }
            set { TargetTool.StartTime_ = value; }
        }

        /// <summary>
        /// ToolType comes from Pelralix.TradeTiger.Global.Constants through the using static
        /// directive.
        /// </summary>
        static ToolType ToolType_;
        public static ToolType ToolType
        {
            get { return TargetTool.ToolType_; }
            set { TargetTool.ToolType_ = value; }
        }


        static bool RightExtension_;
        public static bool RightExtension
        {
            get { return TargetTool.RightExtension_; }
            set { TargetTool.RightExtension_ = value; }
        }

        static string STGraphName_;
        public static string STGraphName
        {
            get { return TargetTool.STGraphName_; }
            set { TargetTool.STGraphName_ = value; }
        }

        /// <summary>
        /// This is an instance field, so each TargetTool copy keeps its own thickness, and
        /// default(TargetTool) gives 0. Because TargetTool is a struct, setting the thickness on a
        /// copy leaves the original unchanged.
        /// </summary>
        float IgniteToolThickness_;

        public float IgniteToolThickness
        {
            get { return this.IgniteToolThickness_; }
            set { this.IgniteToolThickness_ = value; }
        }


        /// <summary>
        /// With no initializer, the colour stays Color.Empty and the dash style stays
        /// DashStyle.Solid (enum value 0) until assigned.
        /// </summary>
        static Color IgniteLineColor_;
        public static Color IgniteLineColor
        {
            get { return TargetTool.IgniteLineColor_; }
            set { TargetTool.IgniteLineColor_ = value; }
        }

        static DashStyle IgniteLineStyle_;
        public static DashStyle IgniteLineStyle
        {
            get { return TargetTool.IgniteLineStyle_; }
            set { TargetTool.IgniteLineStyle_ = value; }
        }

        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// base.Equals compares the one instance field, IgniteToolThickness_. For example, two
        /// values with thickness 1.5 are equal, while 1.5 and 2 are not.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TargetTool))
            {
                return false;
            }
            return base.Equals(obj);

        }
        /// <summary>
        /// The right operand is boxed into Equals(object), so == and != give the opposite results
        /// of the thickness comparison above.
        /// </summary>
        public static bool operator ==(TargetTool TargetTool1, TargetTool TargetTool2)
        {
            return TargetTool1.Equals(TargetTool2);
        }
        public static bool operator !=(TargetTool TargetTool1, TargetTool TargetTool2)
        {
            return !TargetTool1.Equals(TargetTool2);
        }
    }
}
