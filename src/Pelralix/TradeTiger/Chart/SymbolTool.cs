/*
 * Holds the static state of the symbol tool: the start point, the text with its start date and
 * time strings, and the font and colour used for it. All members are static, so there is one
 * shared symbol state per process.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Pelralix.TradeTiger.Chart
{
    public struct SymbolTool
    {
        private static Point s_StartPoint;
        /// <summary>
        /// The default font is a fixed 42-point bold Tahoma created at type initialisation,
        /// independent of the chart settings that the letter and signal caption tools read.
        /// </summary>
        private static Font s_font = new Font("Tahoma", 42, FontStyle.Bold);
        /// <summary>
        /// The text colour starts as SystemColors.Control, the same colour the letter and signal
        /// caption tools use as their default background.
        /// </summary>
        private static Color s_StrColor = System.Drawing.SystemColors.Control;
        private static string s_strSymbol;

        private static string s_StartDate;

        private static string s_StartTime;

        public static Point StartPoint
        {
            get { return s_StartPoint; }
            set { s_StartPoint = value; }
        }

        public static Font font
        {
            get { return s_font; }
            set { s_font = value; }
        }

        public static Color StrColor
        {
            get { return s_StrColor; }
            set { s_StrColor = value; }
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

        #region OPERATORS
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equality ignores every static member, so two SymbolTool values compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is SymbolTool))
            {
                return false;
            }
            return base.Equals(obj);
        }

        public static bool operator ==(SymbolTool SymbolTool1, SymbolTool SymbolTool2)
        {
            return SymbolTool1.Equals(SymbolTool2);
        }

        public static bool operator !=(SymbolTool SymbolTool1, SymbolTool SymbolTool2)
        {
            return !SymbolTool1.Equals(SymbolTool2);
        }
        #endregion
    }
}
