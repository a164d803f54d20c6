using System;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// The member of enum T whose name is the text (OrderControl reads the selected exchange
        /// as a Constants.ExCode this way); a text that names no member throws.
        /// </summary>
        public static T ToEnum<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
