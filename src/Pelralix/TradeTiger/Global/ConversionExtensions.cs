using System;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Extension forms of Utility's conversions that the order and report screens call on text,
    /// cells and flags (text that is no number reads as zero).
    /// </summary>
    public static class ConversionExtensions
    {
        public static decimal ToDecimal(this string value) { return Utility.ToDecimal(value); }

        public static decimal ParseToDecimal(this string value) { return Utility.ToDecimal(value); }

        public static int ToInt(this string value) { return value.ToInt32(); }

        public static bool ToBool(this object value) { return Convert.ToString(value).ToBoolean(); }

        public static Visibility ToVisibility(this bool value) { return value ? Visibility.Visible : Visibility.Collapsed; }
        /// <summary>The value with the given number of decimal places, as the percentage change column shows it.</summary>
        public static string PointToPercentDisplay(this decimal value, int decimals) { return value.ToString("F" + decimals); }
    }
}
