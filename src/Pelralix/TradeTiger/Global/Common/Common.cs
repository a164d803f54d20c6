/*
 * Holds the WPF brushes used to colour values. Almost all of them are static, so every part of the
 * process that reads them sees one shared set, and a change made anywhere affects every later
 * reader. No brush has a default here: each one is null until startup or settings code assigns it.
 * Only ColorCode.RtbForeColor belongs to an instance, so each ColorCode object can have its own
 * fore colour while sharing the up, down, multicast and dynamic colours.
 */
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global.Common
    {
        /// <summary>
        /// Creating an instance does not reset or copy the static brushes. A ColorCode object only
        /// adds its own RtbForeColor.
        /// </summary>
        public class ColorCode
        {

            /// <summary>
            /// This is the only per-instance brush. It starts null for every new ColorCode.
            /// </summary>
            private Brush rtbForeColor;
            /// <summary>
            /// These static fields back the shared colour properties below. Assigning through any
            /// instance's class name replaces the brush for all readers.
            /// </summary>
            private static Brush upColor;
            private static Brush downColor;
            private static Brush multicastColor;

            /// <summary>
            /// The dynamic up and down colours are separate from UpColor and DownColor, so setting
            /// one pair does not change the other.
            /// </summary>
            private static Brush dynamicUpColor;
            private static Brush dynamicDownColor;

            public ColorCode()
            {
            }

            public Brush RtbForeColor
            {
                get
                {
                    return this.rtbForeColor;
                }

                set
                {
                    this.rtbForeColor = value;
                }
            }

            public static Brush UpColor
            {
                get
                {
                    return upColor;
                }

                set
                {
                    upColor = value;
                }
            }

            public static Brush DownColor
            {
                get
                {
                    return downColor;
                }

                set
                {
                    downColor = value;
                }
            }

            public static Brush MulticastColor
            {
                get
                {
                    return multicastColor;
                }

                set
                {
                    multicastColor = value;
                }
            }

            public static Brush DynamicUpColor
            {
                get
                {
                    return dynamicUpColor;
                }

                set
                {
                    dynamicUpColor = value;
                }
            }

            public static Brush DynamicDownColor
            {
                get
                {
                    return dynamicDownColor;
                }

                set
                {
                    dynamicDownColor = value;
                }
            }
        }

        /// <summary>
        /// This static class cannot be created. Its four brushes act as a single global palette
        /// that stays null until code sets them.
        /// </summary>
        public static class ColorPalett
        {

            private static Brush forecolor;
            private static Brush backcolor;
            private static Brush brushforecolor;
            private static Brush brushbackcolor;
            /// <summary>
            /// ForeColor and BrushForeColor are stored in separate fields, so setting one leaves
            /// the other unchanged. BackColor and BrushBackColor work the same way.
            /// </summary>
            public static Brush ForeColor
            {

                get
                {
                    return forecolor;
                }
                set
                {
                    forecolor = value;
                }
            }
            public static Brush BackColor
            {
                get
                {
                    return backcolor;
                }
                set
                {
                    backcolor = value;
                }
            }
            public static Brush BrushForeColor
            {
                get
                {
                    return brushforecolor;
                }
                set
                {
                    brushforecolor = value;
                }
            }
            public static Brush BrushBackColor
            {
                get
                {
                    return brushbackcolor;
                }
                set
                {
                    brushbackcolor = value;
                }
            }
        }
    }
