/*
 * Holds the state of a chart drag in static storage: the point being dragged and, for the other
 * end, its point, an index, a float value, date and time strings, plus a point number. Every
 * member is static, so all DragTool values share one set of drag state and the struct itself
 * carries no data. Equality ignores that state entirely.
 */
using System;
using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
    public struct DragTool
    {
        public static System.Drawing.Point dragToolPt;
        private static System.Drawing.Point s_DragToolPtOther;
        private static int s_DragToolOtherIndex;
        private static float s_DragToolOtherPtVal;
        private static string s_DragToolOtherDate;
        private static string s_DragToolOtherTime;
        private static int s_PointNumber;

        public static System.Drawing.Point DragToolPtOther
        {
            get { return s_DragToolPtOther; }
            set { s_DragToolPtOther = value; }
        }

        public static int DragToolOtherIndex
        {
            get { return s_DragToolOtherIndex; }
            set { s_DragToolOtherIndex = value; }
        }

        public static float DragToolOtherPtVal
        {
            get { return s_DragToolOtherPtVal; }
            set { s_DragToolOtherPtVal = value; }
        }

        public static string DragToolOtherDate
        {
            get { return s_DragToolOtherDate; }
            set { s_DragToolOtherDate = value; }
        }

        public static string DragToolOtherTime
        {
            get { return s_DragToolOtherTime; }
            set { s_DragToolOtherTime = value; }
        }

        public static int PointNumber
        {
            get { return s_PointNumber; }
            set { s_PointNumber = value; }
        }

        #region OPERATORS
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equality is the type test followed by ValueType.Equals, which compares instance fields.
        /// The struct declares none, so any two DragTool values compare equal and the static drag
        /// state plays no part. A null or non-DragTool argument returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is DragTool))
            {
                return false;
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Both operators box the right-hand operand and go through Equals, so they follow the same
        /// rule.
        /// </summary>
        public static bool operator ==(DragTool DragTool1, DragTool DragTool2)
        {
            return DragTool1.Equals(DragTool2);
        }

        public static bool operator !=(DragTool DragTool1, DragTool DragTool2)
        {
            return !DragTool1.Equals(DragTool2);
        }
        #endregion
    }
}
