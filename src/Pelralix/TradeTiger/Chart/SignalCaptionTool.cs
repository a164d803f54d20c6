/*
 * Shared static state for a signal caption on the chart: a byte selection flag, sub-graph name,
 * start point, a rectangle around the symbol, caption text, font, background colour and a checked
 * flag. Nothing is held per instance, so setting any property changes the single state every
 * caller sees.
 */
using System;
using System.Drawing;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.Chart
{
    public struct SignalCaptionTool
    {
        private static byte s_IsSelected = 0;

        public static byte IsSelected
        {
            get { return s_IsSelected; }
            set { s_IsSelected = value; }
        }
        private static string s_SubGraphName;


        public static string SubGraphName
        {
            get { return s_SubGraphName; }
            set { s_SubGraphName = value; }
        }

        private static Point s_StartPoint;

        public static Point StartPoint
        {
            get { return s_StartPoint; }
            set { s_StartPoint = value; }
        }

        /// <summary>
        /// Starts as an all-zero rectangle until a caller stores a value.
        /// </summary>
        private static Rectangle s_symbolRect;

        public static Rectangle SymbolRectangle
        {
            get { return s_symbolRect; }
            set { s_symbolRect = value; }
        }

        /// <summary>
        /// The fixed 8-point bold font is built from the chart settings' font name when the type is
        /// first used.
        /// </summary>
        private static Font s_font = new Font(ChartSettings.Current.FontName, 8, FontStyle.Bold);
        private static Color s_BackColor = SystemColors.Control;
        private static string s_strSymbol;

        public static string StrSymbol
        {
            get { return s_strSymbol; }
            set { s_strSymbol = value; }
        }

        public static Font font
        {
            get { return s_font; }
            set { s_font = value; }
        }

        public static Color BackColor
        {
            get { return s_BackColor; }
            set { s_BackColor = value; }
        }

        /// <summary>
        /// The checked flag is a bool kept separate from the byte IsSelected; both start cleared.
        /// </summary>
        private static bool s_IsChecked;

        public static bool ischecked
        {
            get { return s_IsChecked; }
            set { s_IsChecked = value; }
        }

        #region OPERATORS
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The struct declares no instance fields, so Equals returns true for two SignalCaptionTool
        /// values and false for null or another type. The static caption state is never compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is SignalCaptionTool))
            {
                return false;
            }
            return base.Equals(obj);
        }

        public static bool operator ==(SignalCaptionTool SignalCaptionTool1, SignalCaptionTool SignalCaptionTool2)
        {
            return SignalCaptionTool1.Equals(SignalCaptionTool2);
        }

        public static bool operator !=(SignalCaptionTool SignalCaptionTool1, SignalCaptionTool SignalCaptionTool2)
        {
            return !SignalCaptionTool1.Equals(SignalCaptionTool2);
        }
        #endregion
    }
}
