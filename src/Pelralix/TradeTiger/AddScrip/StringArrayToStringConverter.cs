using System;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AddScrip
{
    /// <summary>
    /// use to convert string array to string
    /// </summary>
    public class StringArrayToStringConverter : IValueConverter
    {
        /// <summary>
        /// Joins the non-empty pieces of a string array for display; each kept piece is followed by
        /// the same separator text, including the last one.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The builder is created before the try block, so the method returns its text even when the
            // cast or loop fails, holding whatever was appended up to that point.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                // A null value or a non-string-array value throws here and goes to the catch
                // block, so the caller gets an empty string rather than an exception.
                String[] strArray = (String[])value;

                for (int i = 0; i < strArray.Length; i++)
                {
                    // Only exact empty strings are skipped. A null element still passes this test
                    // and adds just the separator, because concatenating null gives the separator
                    // alone.
                    if (strArray[i] != "")
                    {
                        sb.Append(strArray[i] + global::TradeTiger.StringTable.Get(3790));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are written to the log file and never rethrown, so a bad binding value
                // cannot break the view.
                GeneralEvents.Reference.LogOnFile(this, ex.Message + global::TradeTiger.StringTable.Get(601) + ex.ToString());
            }
            // The text of the StringBuilder is returned, so the binding target gets a string.
            return sb.ToString();
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The conversion is one-way. Any two-way binding that writes back through this
            // converter throws.
            throw new NotSupportedException();
        }
    }
}
