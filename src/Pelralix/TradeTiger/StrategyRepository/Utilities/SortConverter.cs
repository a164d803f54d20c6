/*
 * Wraps a bound list in a ListCollectionView sorted ascending by the property named in the
 * converter parameter. The parameter must not be null, and ConvertBack returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;
using System.ComponentModel;

namespace Pelralix.TradeTiger.StrategyRepository.Utilities
{
    public class SortConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not an IList becomes null here, before the view is built.
            IList list = value as IList;
            ListCollectionView view = new ListCollectionView(list);
            SortDescription sd = new SortDescription(parameter.ToString(), ListSortDirection.Ascending);
            view.SortDescriptions.Add(sd);
            return view;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

}
