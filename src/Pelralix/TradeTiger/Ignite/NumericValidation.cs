using System.Windows.Controls;
using System.Globalization;
namespace Pelralix.TradeTiger.Ignite
{
    #region To validate the point entered in the cell is double or int or not
    /// <summary>
    /// Numeric Valitation rule.
    /// </summary>
    public class NumericValidation : ValidationRule
    {
        /// <summary>
        ///To validate the amount entered in the cell is double or int or not
        /// </summary>
        /// <param name="value">Value to be validated.</param>
        /// <param name="cultureInfo">Provides information about culture.</param>
        /// <returns>Validation Result i.e. true or false.</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string amount = value as string;
            float f;
            // AllowDecimalPoint permits only digits and the culture's decimal separator, so signs,
            // spaces and group separators fail. The separator follows the given culture.
            bool IsAmount = float.TryParse(amount, System.Globalization.NumberStyles.AllowDecimalPoint, cultureInfo.NumberFormat, out f);
            // A null value throws here, since ToString is called on it directly.
            if (string.IsNullOrEmpty(value.ToString())) //< Not a valild cell input >
            {
                return new ValidationResult(false, "");
            }
            if (!IsAmount)//<Not a valild input >
            {
                return new ValidationResult(false, amount + "\" is invalid input");
            }
            return ValidationResult.ValidResult; //< Valid cell entry >
        }
    }

    #endregion
}
