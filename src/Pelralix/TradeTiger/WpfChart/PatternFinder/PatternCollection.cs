/*
 * Names the candlestick patterns by direction and the styles for drawing them, and turns an enum
 * value into display text.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public class PatternCollection
    {
        public enum PatternTypes
        {
            Bullish, Bearish
        }

        public enum Bullish
        {
            /// <summary>
            /// The two direction enums list their members in matching order, so counterparts such
            /// as Harami share the same underlying value.
            /// </summary>
            Engulf, PiercingLine, ThreeInsideUp, ThreeOutSideUp, Harami, ThreeWhiteSoldiers, AbandonedBaby, GapUp, DragonFlyDoji, GraveStoneDoji, MorningDojiStar, MorningStar, Hammer
        }

        public enum Bearish
        {
            Engulf, DarkCloudCover, ThreeInsideDown, ThreeOutSideDown, Harami, ThreeBlackCrows, AbandonedBaby, GapDown, DragonFlyDoji, GraveStoneDoji, EveningDojiStar, EveningStar, HangingMan
        }

        public enum PatternStyle
        {
            Rectangle, Ellipse, DottedRectangle, Fill, GradientFill, GapLines
        }

        /// <summary>
        /// The text of a pattern enum value: its Description attribute where it has one, else its name.
        /// </summary>
        public static string DescriptionAttr(Enum value)
        {
            // None of the enums shown carry a Description attribute, so for them this returns the
            // member name, such as "MorningStar".
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }
}
