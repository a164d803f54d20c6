using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// All state is held in static fields, so every instance shares one measure tool; copying or
    /// creating the struct never gives a separate tool.
    /// </summary>
    public struct MeasureToolStruct
    {
        /// <summary>
        /// The default colour is pure green, while style and thickness are taken from the red
        /// system pen.
        /// </summary>
        private static Color _MeasureToolColor = Color.FromArgb(0, 255, 0);
        /// <summary>
        /// Taken from the shared red pen, so the defaults are whatever that pen reports when the
        /// type is first used.
        /// </summary>
        private static DashStyle _MeasureToolLineStyle = Pens.Red.DashStyle;
        private static float _MeasureToolLineThickness = Pens.Red.Width;
        private static byte _IsSelected;
        private static int _startIndex;
        private static int _endIndex;
        private static float _startPrice;
        private static float _endPrice;
        private static string _subGraphName;
        private static string _startDate;
        private static string _endDate;
        private static string _startTime;
        private static string _endTime;
        /// <summary>
        /// Snap to price, price labels and percentage labels all start switched on.
        /// </summary>
        private static bool _snap2price = true;
        private static bool showPrice = true;
        private static bool showPercent = true;
        /// <summary>
        /// Height and Width start at zero until something assigns them.
        /// </summary>
        private static float _Height;
        private static float _Width;

        /// <summary>
        /// Measure color.
        /// </summary>
        public static Color MeasureToolColor
        {
            get { return _MeasureToolColor; }
            set { _MeasureToolColor = value; }
        }

        /// <summary>
        /// Measure line style.
        /// </summary>
        public static DashStyle MeasureToolLineStyle
        {
            get { return _MeasureToolLineStyle; }
            set { _MeasureToolLineStyle = value; }
        }

        /// <summary>
        /// Measure line thickness.
        /// </summary>
        public static float MeasureToolLineThickness
        {
            get { return _MeasureToolLineThickness; }
            set { _MeasureToolLineThickness = value; }
        }

        /// <summary>
        /// See if the tool is selected or not.
        /// </summary>
        public static byte IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; }
        }

        /// <summary>
        /// Start index of the Measure tool.
        /// </summary>
        public static int Startindex
        {
            get { return _startIndex; }
            set { _startIndex = value; }

        }

        /// <summary>
        /// End index of the measure tool.
        /// </summary>
        public static int Endindex
        {
            get { return _endIndex; }
            set { _endIndex = value; }
        }
        /// <summary>
        /// Start price of the measure tool.
        /// </summary>
        public static float StartPrice
        {
            get { return _startPrice; }
            set { _startPrice = value; }
        }
        /// <summary>
        /// End price of the measure tool.
        /// </summary>
        public static float EndPrice
        {
            get { return _endPrice; }
            set { _endPrice = value; }
        }
        /// <summary>
        /// Graph name of the measure tool.
        /// </summary>
        public static string SubGraphName
        {
            get { return _subGraphName; }
            set { _subGraphName = value; }
        }
        /// <summary>
        /// Start date of the measure tool.
        /// </summary>
        public static string StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        /// <summary>
        /// End date of the measure tool. 
        /// </summary>
        public static string EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }
        /// <summary>
        /// Start Time of the measure tool. 
        /// </summary>
        public static string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        /// <summary>
        /// End Time of the measure tool. 
        /// </summary>
        public static string EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        /// <summary>
        /// Snap2Price. 
        /// </summary>
        public static bool Snap2Price
        {
            get { return _snap2price;  }
            set { _snap2price = value; }
        }
        /// <summary>
        /// ShowPrice. 
        /// </summary>
        public static bool ShowPrice
        {
            get { return showPrice;  }
            set { showPrice = value;  }
        }
        /// <summary>
        /// SHowPercentage. 
        /// </summary>
        public static bool ShowPercent
        {
            get { return showPercent; }
            set { showPercent = value; }
        }

        public static float Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        public static float Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        /// <summary>
        /// The drag line fields hold a second set of positions beside the committed start and end
        /// points, so both can be kept at once.
        /// </summary>
        public static int dragLineStartIndex
        {
            get { return _dragStartIndex; }
            set { _dragStartIndex = value; }

        }

        /// <summary>
        /// End index of the drag line.
        /// </summary>
        public static int dragLineEndIndex
        {
            get { return _dragEndIndex; }
            set { _dragEndIndex = value; }
        }
        /// <summary>
        /// Start date of the drag line.
        /// </summary>
        public static string dragLineStartDate
        {
            get { return _dragStartDate; }
            set { _dragStartDate = value; }
        }
        /// <summary>
        /// End date of the drag line. 
        /// </summary>
        public static string dragLineEndDate
        {
            get { return _dragEndDate; }
            set { _dragEndDate = value; }
        }
        /// <summary>
        /// Start Time of the drag line. 
        /// </summary>
        public static string dragLineStartTime
        {
            get { return _dragStartTime; }
            set { _dragStartTime = value; }
        }

        /// <summary>
        /// End Time of the drag line. 
        /// </summary>
        public static string dragLineEndTime
        {
            get { return _dragEndTime; }
            set { _dragEndTime = value; }
        }

        public static float dragLineStartPrice
        {
            get { return _dragStartPrice; }
            set { _dragStartPrice = value; }
        }

        public static float dragLineEndPrice
        {
            get { return _dragEndPrice; }
            set { _dragEndPrice = value; }
        }

        /// <summary>
        /// These backing fields are static like the rest, so there is only one drag line for the
        /// whole program.
        /// </summary>
        private static int _dragStartIndex;
        private static int _dragEndIndex;
        private static string _dragStartDate;
        private static string _dragEndDate;
        private static string _dragStartTime;
        private static string _dragEndTime;
        private static float _dragStartPrice;
        private static float _dragEndPrice;

        /// <summary>
        /// Returns the hashcode of the object. 
        /// </summary>
        /// <returns>Returns the hashcode of the object.</returns>
        public override int GetHashCode()
        {
            // The struct has no instance fields, so this falls back to the value type hash and
            // every instance hashes alike.
            return base.GetHashCode();
        }

        /// <summary>
        /// Detects if the object is equal to the given object. 
        /// </summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns>Returns a boolean indicating whether the object is equal to the given object.</returns>
        public override bool Equals(object obj)
        {
            // With no instance fields, any two MeasureToolStruct values compare equal; only the
            // type check can make this return false.
            if (obj is MeasureToolStruct)
                return base.Equals(obj);
            else
                return false;
        }

        /// <summary>
        /// Detects the two objects are equal.
        /// </summary>
        /// <param name="FibArcLineTool1">First measure object.</param>
        /// <param name="FibArcLineTool2">Second measure object.</param>
        /// <returns>Returns whether the given objects are equal.</returns>
        public static bool operator ==(MeasureToolStruct FibArcLineTool1, MeasureToolStruct FibArcLineTool2)
        {
            // Always true for two values of this type, since all state is static.
            return FibArcLineTool1.Equals(FibArcLineTool2);
        }

        /// <summary>
        /// Detects if both the given objects are not equal. 
        /// </summary>
        /// <param name="FibArcLineTool1">First measure object.</param>
        /// <param name="FibArcLineTool2">Second measure object.</param>
        /// <returns>Returns whether the given objects are not equal.</returns> 
        public static bool operator !=(MeasureToolStruct FibArcLineTool1, MeasureToolStruct FibArcLineTool2)
        {
            return !FibArcLineTool1.Equals(FibArcLineTool2);
        }

    }
}
