/*
 * Keeps the state of a single text-letter tool in static fields: a byte selection flag, sub-graph
 * name, font, fore and back colours, the text, and its start point, date and time strings. All
 * members are static, so there is one shared tool state however many LetterTool values exist.
 */
using System;
using System.Drawing;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.Chart
{
    public struct LetterTool
    {
        /// <summary>
        /// Starts at 0; the flag is a byte rather than a bool.
        /// </summary>
        private static byte s_IsSelected = 0;
        private static string s_SubGraphName;
        /// <summary>
        /// Built once at type initialisation from the current chart settings. FontSize goes through
        /// ToString and float.Parse, both under the current culture, so a size of 9.5 becomes "9.5"
        /// or "9,5" and parses back to 9.5f. Any failure here surfaces as a
        /// TypeInitializationException on first use of LetterTool.
        /// </summary>
        private static Font s_font = new Font(ChartSettings.Current.FontName, float.Parse(ChartSettings.Current.FontSize.ToString()), ChartSettings.Current.FontWeight);
        /// <summary>
        /// The foreground colour is read once from ChartSettings when the type initialises. Later
        /// changes to the default style are not picked up.
        /// </summary>
        private static Color s_ForeColor = ChartSettings.ForeColor;
        private static Color s_BackColor = SystemColors.Control;
        private static string s_strSymbol;
        private static string s_StartDate;

        private static string s_StartTime;
        private static Point s_StartPoint;

        public static byte IsSelected
        {
            get { return s_IsSelected; }
            set { s_IsSelected = value; }
        }

        public static string SubGraphName
        {
            get { return s_SubGraphName; }
            set { s_SubGraphName = value; }
        }

        public static Font font
        {
            get { return s_font; }
            set { s_font = value; }
        }

        public static Color ForeColor
        {
            get { return s_ForeColor; }
            set { s_ForeColor = value; }
        }

        public static Color BackColor
        {
            get { return s_BackColor; }
            set { s_BackColor = value; }
        }

        public static string StrSymbol
        {
            get { return s_strSymbol; }
            set { s_strSymbol = value; }
        }

        public static string StartDate
        {
            get { return s_StartDate; }
            set { s_StartDate = value; }
        }

        public static string StartTime
        {
            get { return s_StartTime; }
            set { s_StartTime = value; }
        }

        public static Point StartPoint
        {
            get { return s_StartPoint; }
            set { s_StartPoint = value; }
        }

        #region OPERATORS
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// As with the other tool structs, equality ignores the static state. The struct has no
        /// instance fields, so two LetterTool values compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is LetterTool))
            {
                return false;
            }
            return base.Equals(obj);
        }

        public static bool operator ==(LetterTool LetterTool1, LetterTool LetterTool2)
        {
            return LetterTool1.Equals(LetterTool2);
        }

        public static bool operator !=(LetterTool LetterTool1, LetterTool LetterTool2)
        {
            return !LetterTool1.Equals(LetterTool2);
        }
        #endregion
    }
}
