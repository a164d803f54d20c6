using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Displays the text of an enum value's DescriptionAttribute.
    /// </summary>
    public class EnumDescriptionConverter : IValueConverter
    {
        #region Methods

        #region Private Methods

        #region EnumDescription
        /// <summary>
        /// To get Description of the Enum
        /// </summary>
        /// <returns></returns>
        private string EnumDescription(Enum enumObj)
        {
            try
            {
                var fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

                // The first description attribute found is used. If no attribute is a
                // description, the result is an empty string.
                var attribArray = fieldInfo.GetCustomAttributes(false);

                // With no attributes at all, the enum name itself is shown.
                if (attribArray.Length == 0)
                {
                    return enumObj.ToString();
                }
                var attrib = attribArray.OfType<DescriptionAttribute>().FirstOrDefault();
                if (attrib == null)
                {
                    return String.Empty;
                }   
                return attrib.Description;
            }
            catch (Exception ex)
            {
                GALog.LogE(GeneralEvents.Reference, "Error in EnumDescriptionConverter: ", ex);
                return String.Empty;
            }
        }
        
	    #endregion enumDescription From enumObj

	    #endregion Private Method

	    #endregion Methods

        #region IValueConverter Members

        #region Convert
        /// <summary>
        /// ///<summary>
        /// To get enumValue from enters value
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">target Type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns></returns>
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return String.Empty;
            // Any value that is not an enum, including an empty string, gives an empty string.
            if (!(value is Enum))
                return String.Empty;
            return EnumDescription((Enum) value);
        }
	    #endregion Convert

        /// Not in use
        ///</summary>
        ///<param name="value">value</param>
        ///<param name="targetType">target Type</param>
        ///<param name="parameter">parameter</param>
        ///<param name="culture">culture</param>
        ///<returns></returns>
        #region ConvertBack
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Editing is not supported, so converting back always gives an empty string.
            return String.Empty;
        }
        #endregion ConvertBack

        #endregion
    }
}
