/*
 * Gives the zero-based position of a ListViewItem within its parent ListView, found by walking up
 * from the item and asking that ListView's ItemContainerGenerator.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public class IndexConverter : IValueConverter
    {
        public IndexConverter() { }
        public object Convert(object value, Type TargetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // 0 is returned when no ListView is found or an exception is logged, which looks the
            // same as the first row.
            int index = 0;
            try
            {
                ListViewItem item = (ListViewItem)value;
                var listView = ((DependencyObject)item).GetParentObject<ListView>() as ListView;
                if (listView != null)
                {
                    // IndexFromContainer gives -1 if the item is not a container generated by this
                    // ListView.
                    index = listView.ItemContainerGenerator.IndexFromContainer(item);
                }    
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("IndexConverter", ex.Message + " StackTrace " + ex.StackTrace);
            }
            return index;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
