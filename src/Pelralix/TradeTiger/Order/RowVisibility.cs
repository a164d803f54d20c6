namespace Pelralix.TradeTiger.Order
{
    //Row-Visibility

    #region Using directives

    using System;
    using System.Windows;
    using System.Windows.Data;
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;

    #endregion

    /// <summary>
    /// Define the <see cref="RowVisibility" />
    /// </summary>
    public class RowVisibility : IMultiValueConverter
    {
        #region Public Methods

        /// <summary>
        /// Converts
        /// </summary>
        /// <param name="values">value</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameter type</param>
        /// <param name="culture">Culture info</param>
        /// <returns>Object</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // values[1] is read before the length check, so an empty array throws here and the
                // catch still returns a zero-height row.
                if (AppID == AppIDs.Win || values[1].ToString() == Constants.HIDDEN)
                {
                    return new GridLength(0);
                }

                // A null visibility flag collapses the row.
                if (values.Length == 0 || values[0] == null)
                {
                    return new GridLength(0);
                }

                // values[0] must be a bool and values[1] an Exchange; any other type is caught and
                // collapses the row.
                bool visible = (bool)values[0];
                Exchange exchange = (Exchange)values[1];
                // MCXSX and NCDEX never show the row, whatever the flag.
                if (exchange == Exchange.MCXSX || exchange == Exchange.NCDEX)
                {
                    return new GridLength(0);
                }

                // Auto sizes the row to its content; zero height hides it but keeps its place in
                // the grid.
                return visible ? GridLength.Auto
                               : new GridLength(0);
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.RaiseOnLogger("ROW-VISIBILITY", exe.Message + " in " + exe.Source);
                return new GridLength(0);
            }
        }

        /// <summary>
        /// Convert Back not supported
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="targetTypes">Target types</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">culture information</param>
        /// <returns>returns object</returns>
        /// <exception cref="System.NotSupportedException">Not supported exception</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
