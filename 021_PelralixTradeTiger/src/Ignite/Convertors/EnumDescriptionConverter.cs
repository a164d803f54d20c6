using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Ignite.Convertors
{
    /// <summary>
    /// Convert enum to specific attribute defined for static text
    /// displayed on the controls binded to the values
    /// </summary>
    public class EnumDescriptionConverter : IValueConverter
    {
        #region - Local Helpers -

        /// <summary>
        /// Searching the enum value and return the attribute value
        /// </summary>
        /// <param name="value">enum value</param>
        /// <returns>returns enums attribute wherever found, returns the enum name when no attribute is defined</returns>
        private string GetEnumDescription(Enum value)
        {
            // Reads all attributes on the enum field, not only DescriptionAttribute.
            var enumDescription = value.GetType().GetField(value.ToString()).GetCustomAttributes(false);
            // No attribute at all: the enum name itself is shown.
            if (0 == enumDescription.Length){ return value.ToString(); }
            // Only the first attribute is checked; if it is some other attribute the text is
            // empty, even when a Description exists further on.
            return (enumDescription[0] as DescriptionAttribute) == null ? string.Empty : ((DescriptionAttribute)enumDescription[0]).Description;
        }
        #endregion

        #region - Interfaces -

        /// <summary>
        /// Class to read order search type enum as per user selection and retrieve enumerator value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        object IValueConverter.Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-enum value throws here; nothing in this method catches it.
            var _enum = (Enum)value;
            return GetEnumDescription(_enum);
        }

        object IValueConverter.ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Text cannot be turned back into an enum, so edits push an empty string back to the
            // source.
            return string.Empty;
        }
        #endregion
    }
}
