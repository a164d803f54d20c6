/*
 * Keeps a rectangle drawing tool's styling, selection flag, anchor point and start and end index,
 * price, date and time values in static fields shared by every RectangleToolStruct value. Color,
 * dash style and thickness start from the settings of the standard red pen, and the rest start at
 * their type defaults. The properties only read and write those fields. The equality members
 * compare instances that carry no fields of their own.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    public struct RectangleToolStruct
    {
        /// <summary>
        /// These are read from Pens.Red when the type is first used, so the starting color is red
        /// and the dash style and width are that pen's own.
        /// </summary>
        private static Color _RectangleToolColor = Pens.Red.Color;
        private static DashStyle _RectangleToolLineStyle = Pens.Red.DashStyle;
        private static float _RectangleToolLineThickness = Pens.Red.Width;
        /// <summary>
        /// This is kept apart from _subGraphName, so setting STGraphName leaves SubGraphName
        /// unchanged and the reverse.
        /// </summary>
        private static string _stGraphName;
        private static byte _IsSelected;
        /// <summary>
        /// This is the only public field, so code reads and writes it directly with no property in
        /// between.
        /// </summary>
        public static Point RectangleToolindexPoint;
        private static int _startIndex;
        private static int _endIndex;
        private static float _startPrice;
        private static float _endPrice;
        private static string _subGraphName;
        private static string _startDate;
        private static string _endDate;
        private static string _startTime;
        private static string _endTime;

        public static Color ToolColor
        {
            get { return _RectangleToolColor; }
            set { _RectangleToolColor = value; }
        }

        public static DashStyle Style
        {
            get { return _RectangleToolLineStyle; }
            set { _RectangleToolLineStyle = value; }
        }

        public static float RectangleToolThickness
        {
            get { return _RectangleToolLineThickness; }
            set { _RectangleToolLineThickness = value; }
        }

        public static string STGraphName
        {
            get { return _stGraphName; }
            set { _stGraphName = value; }
        }

        public static byte IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; }
        }


        /// <summary>
        /// Indexes and prices are stored as given; nothing enforces that start is less than end.
        /// </summary>
        public static int Startindex
        {
            get { return _startIndex; }
            set { _startIndex = value; }

        }


        public static int Endindex
        {
            get { return _endIndex; }
            set { _endIndex = value; }
        }

        public static float StartPrice
        {
            get { return _startPrice; }
            set { _startPrice = value; }
        }

        public static float EndPrice
        {
            get { return _endPrice; }
            set { _endPrice = value; }
        }

        public static string SubGraphName
        {
            get { return _subGraphName; }
            set { _subGraphName = value; }
        }

        public static string StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public static string EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public static string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public static string EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns true for any other RectangleToolStruct, since there are no instance fields to
        /// compare, and false for null or any other type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is RectangleToolStruct)
                return base.Equals(obj);
            else
                return false;
        }

        /// <summary>
        /// Both operators go through Equals, so == holds for every pair of values and != never
        /// does.
        /// </summary>
        public static bool operator ==(RectangleToolStruct RectangleToolLineTool1, RectangleToolStruct RectangleToolLineTool2)
        {
            return RectangleToolLineTool1.Equals(RectangleToolLineTool2);
        }

        public static bool operator !=(RectangleToolStruct RectangleToolLineTool1, RectangleToolStruct RectangleToolLineTool2)
        {
            return !RectangleToolLineTool1.Equals(RectangleToolLineTool2);
        }
    }
}
