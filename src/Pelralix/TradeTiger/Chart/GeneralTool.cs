/*
 * Holds chart-wide display settings as static members: colours for up bars, down bars, the
 * background and text, plus the shared font. The defaults are lime, red, black, white and 8-point
 * bold Tahoma. Instances carry no data, so all GeneralTool values compare equal.
 */
using System;
using System.Drawing;
using System.Windows.Media;


namespace Pelralix.TradeTiger.Chart
{
    public struct GeneralTool
    {
        /// <summary>
        /// System.Drawing.Color is written in full because System.Windows.Media is also imported
        /// and defines its own Color, so the bare name would be ambiguous.
        /// </summary>
        static System.Drawing.Color UPColor_ = System.Drawing.Color.Lime;
        public static System.Drawing.Color UPColor
        {
            get { return GeneralTool.UPColor_; }
            set { GeneralTool.UPColor_ = value; }
        }

        static System.Drawing.Color BGColor_ = System.Drawing.Color.Black;
        public static System.Drawing.Color BGColor
        {
            get { return GeneralTool.BGColor_; }
            set { GeneralTool.BGColor_ = value; }
        }

        static System.Drawing.Color DownColor_ = System.Drawing.Color.Red;
        public static System.Drawing.Color DownColor
        {
            get { return GeneralTool.DownColor_; }
            set { GeneralTool.DownColor_ = value; }
        }


        static System.Drawing.Color FontColor_ = System.Drawing.Color.White;
        public static System.Drawing.Color FontColor
        {
            get { return GeneralTool.FontColor_; }
            set { GeneralTool.FontColor_ = value; }
        }

        /// <summary>
        /// The Font object is created once, at type initialization, and shared by all readers. The
        /// setter only swaps the reference held in the static field.
        /// </summary>
        static Font font_ = new Font("Tahoma", 8.00f, FontStyle.Bold);
        public static Font font
        {

            get { return GeneralTool.font_; }
            set { GeneralTool.font_ = value; }
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// There are no instance fields, so base.Equals is true for any other GeneralTool and false
        /// for null or other types.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is GeneralTool))
            {
                return false;
            }


            return base.Equals(obj);

        }
        public static bool operator ==(GeneralTool GeneralTool1, GeneralTool GeneralTool2)
        {
            return GeneralTool1.Equals(GeneralTool2);
        }
        public static bool operator !=(GeneralTool GeneralTool1, GeneralTool GeneralTool2)
        {
            return !GeneralTool1.Equals(GeneralTool2);
        }
    }
}
