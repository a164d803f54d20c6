using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Gives the tab caption for an order setting. An OrderQtyIncreValue value shows "Incr", and
    /// other values show their enum description.
    /// </summary>
    public class EnumTabNameConverter : IValueConverter
    {
        #region Public Methods (1)

        /// <summary>
        /// To get enumValue from enters value
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">target Type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns></returns>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is OrderQtyIncreValue)
                return "Incr";

            // Unlike EnumDescriptionConverter, there is no try here. A value that is not an enum
            // gives an empty string.
            if (!(value is Enum))
                return string.Empty;
            return EnumDescription((Enum)(OrderSetting)value);
        }

        /// <summary>
        /// Not in use
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">target Type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns></returns>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return String.Empty;
        }

        #endregion Public Methods

        #region Private Methods (1) 

        /// <summary>
        /// To get Description of the Enum
        /// </summary>
        /// <param name="enumObj">enumObj</param>
        /// <returns></returns>
        private string EnumDescription(Enum enumObj)
        {
            var fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

            var attribArray = fieldInfo.GetCustomAttributes(false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            var attrib = attribArray.OfType<DescriptionAttribute>().FirstOrDefault();
            // The same rule applies: the first DescriptionAttribute found is used, and with none
            // the result is an empty string.
            return attrib == null ? string.Empty : attrib.Description;
        }

        #endregion Private Methods
    }
}
