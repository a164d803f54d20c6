/*
 * Holds the state of a pitchfork drawing as static members. It has three anchors, each given by a
 * bar index, price, date string and time string, together with the sub-graph name, the extension,
 * snap and selection flags, and two series lists. Because everything is static, there is one
 * pitchfork state per process, shared by all callers. The first, second and third fields are
 * independent, and nothing here keeps them ordered or consistent with one another, so callers must
 * set all three anchors together.
 */
using System;
using System.Collections.Generic;


namespace Pelralix.TradeTiger.Chart
{
    public struct PitchForkLineTool
    {

        static byte IsSelected_;
        public static byte IsSelected
        {
            get { return PitchForkLineTool.IsSelected_; }
            set { PitchForkLineTool.IsSelected_ = value; }
        }
        /// <summary>
        /// The indexes and prices default to 0 until set, so an unset anchor reads as index 0 at
        /// price 0.
        /// </summary>
        static int Firstindex_;
        public static int Firstindex
        {
            get { return PitchForkLineTool.Firstindex_; }
            set { PitchForkLineTool.Firstindex_ = value; }
        }
        static int Secondindex_;
        public static int Secondindex
        {
            get { return PitchForkLineTool.Secondindex_; }
            set { PitchForkLineTool.Secondindex_ = value; }
        }
        static int Thirdindex_;
        public static int Thirdindex
        {
            get { return PitchForkLineTool.Thirdindex_; }
            set { PitchForkLineTool.Thirdindex_ = value; }
        }
        static float FirstPrice_;
        public static float FirstPrice
        {

            get { return PitchForkLineTool.FirstPrice_; }
            set { PitchForkLineTool.FirstPrice_ = value; }
        }
        static float SecondPrice_;
        public static float SecondPrice
        {

            get { return PitchForkLineTool.SecondPrice_; }
            set { PitchForkLineTool.SecondPrice_ = value; }
        }
        static float ThirdPrice_;
        public static float ThirdPrice
        {
            get { return PitchForkLineTool.ThirdPrice_; }
            set { PitchForkLineTool.ThirdPrice_ = value; }
        }
        static string SubGraphName_;
        public static string SubGraphName
        {
            get { return PitchForkLineTool.SubGraphName_; }
            set { PitchForkLineTool.SubGraphName_ = value; }
        }
        static bool LeftExtension_;
        public static bool LeftExtension
        {
            get { return PitchForkLineTool.LeftExtension_; }
            set { PitchForkLineTool.LeftExtension_ = value; }
        }
        static bool RightExtension_;
        public static bool RightExtension
        {
            get { return PitchForkLineTool.RightExtension_; }
            set { PitchForkLineTool.RightExtension_ = value; }
        }
        /// <summary>
        /// The explicit false is the same as the default for bool. It only makes the starting value
        /// visible.
        /// </summary>
        static bool Snap2Price_ = false;
        public static bool Snap2Price
        {
            get { return PitchForkLineTool.Snap2Price_; }
            set { PitchForkLineTool.Snap2Price_ = value; }
        }

        /// <summary>
        /// String is the same type as string. The date and time values are null until assigned and
        /// are not parsed here.
        /// </summary>
        static String FirstDate_;
        public static String FirstDate
        {
            get { return PitchForkLineTool.FirstDate_; }
            set { PitchForkLineTool.FirstDate_ = value; }
        }

        static String SecondDate_;
        public static String SecondDate
        {
            get { return PitchForkLineTool.SecondDate_; }
            set { PitchForkLineTool.SecondDate_ = value; }
        }

        static String ThirdDate_;
        public static  String ThirdDate
        {
            get { return PitchForkLineTool.ThirdDate_; }
            set { PitchForkLineTool.ThirdDate_ = value; }
        }
        static String FirstTime_;
        public static String FirstTime
        {
            get { return PitchForkLineTool.FirstTime_; }
            set { PitchForkLineTool.FirstTime_ = value; }
        }

        static String SecondTime_;
        public static String SecondTime
        {
            get { return PitchForkLineTool.SecondTime_; }
            set { PitchForkLineTool.SecondTime_ = value; }
        }

        static String ThirdTime_;
        public static String ThirdTime
        {
            get { return PitchForkLineTool.ThirdTime_; }
            set { PitchForkLineTool.ThirdTime_ = value; }
        }

        /// <summary>
        /// Both lists are created once, at type initialization, and shared by every caller. They
        /// are filled and cleared in place. Because they are public fields, assigning a new list
        /// replaces it for every reader.
        /// </summary>
        public static List<float> PitchForkSeries = new List<float>();
        public static List<ChartLine> PitchForkLineSeries = new List<ChartLine>();

        /// <summary>
        /// There is no explicit type test here: ValueType.Equals itself returns false for null or
        /// for another type. With no instance fields, it returns true for any PitchForkLineTool.
        /// This struct defines no == operator.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
