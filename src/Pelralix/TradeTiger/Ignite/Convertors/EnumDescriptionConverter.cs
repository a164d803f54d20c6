using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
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
            // The first Description found is used; when no attribute is a Description the text is
            // empty.
            DescriptionAttribute description = enumDescription.OfType<DescriptionAttribute>().FirstOrDefault();
            return description == null ? string.Empty : description.Description;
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
            // A null or non-enum value, such as an empty string, gives an empty text.
            if (!(value is Enum))
                return string.Empty;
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
