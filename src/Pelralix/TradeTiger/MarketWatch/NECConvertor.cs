/*
 * Turns a code string into a list of column labels. Each recognised code adds one to three of the
 * labels Volume, High-Low and Time in a fixed order, while null, the full code tested first and
 * any unrecognised string give an empty list. A new list is built on every call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Pelralix.TradeTiger.MarketWatch
{
    public class NECConvertor : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// converts the value
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetType">target type</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            List<String> results = new List<String>();
            if (null != value)
            {
                // The combined code is excluded before the per-code tests, so it yields no labels
                // even though each of its parts would.
                if (value.ToString() != "TYYBHFALOX")
                {
                    string TimeDayVolume = value.ToString();
                    // Matching is ordinal and case-sensitive, so a lower-case or padded code
                    // matches no branch and the list stays empty.
                    if(TimeDayVolume.Equals("TYYB"))
                    {
                        results.Add("Volume");
                    }
                    else if(TimeDayVolume.Equals("HFAL"))
                    {
                        results.Add("High-Low");
                    }
                    else if (TimeDayVolume.Equals("OX"))
                    {
                        results.Add("Time");
                    }
                    else if (TimeDayVolume.Equals("TYYBHF"))
                    {
                        results.Add("High-Low");
                        results.Add("Volume");
                    }
                    else if (TimeDayVolume.Equals("AL"))
                    {
                        results.Add("Time");
                        results.Add("Volume");
                    }
                    else if (TimeDayVolume.Equals("HFALOX"))
                    {
                        results.Add("High-Low");
                        results.Add("Time");
                        results.Add("Volume");
                    }
                    else if (TimeDayVolume.Equals("HFALYB"))
                    {
                        results.Add("High-Low");
                        results.Add("Time");
                    }

                }
            }
            // An empty list, not null, is returned when nothing matched.
            return results;
        }

        /// <summary>
        /// converts the back
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>result</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the incoming value as is, so whatever the target writes back reaches the
            // source unchanged.
            return value;
        }

        #endregion IValueConverter Members
    }
}
