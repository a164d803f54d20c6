using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Packs the list item's content and the second bound value into a two-element array.
    /// </summary>
    public class ListItemConverter : IMultiValueConverter
    {
        //Converts the Container of selected Item to the selectedItem in the corresponding listbox
        public object Convert(object[] values,
            Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            //Convert to listBoxItem
            try
            {
                // values[0] must be a ListViewItem, and values must hold at least two entries. A
                // wrong type, a null container or a short array throws, which is logged, and the
                // binding gets null.
                ListViewItem container = (ListViewItem)values[0];
                object member;
                member = values[1];
                object[] parameters = new object[2];
                // Both branches give the same array: parameters[1] is values[1] as is, null
                // included.
                if (member == null)
                {
                    parameters[0] = container.Content;
                    parameters[1] = null;
                }
                else
                {
                    parameters[0] = container.Content;
                    parameters[1] = member;
                }
                return parameters;
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(null, ex);
                return null;
            }

        }

        //No use of this, but required to implement Interface
        public object[] ConvertBack(object value,
            Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The attribute declares int to decimal. Convert passes the value through unchanged and only
    /// ConvertBack produces a decimal.
    /// </summary>
    [ValueConversion(typeof(int), typeof(decimal)), 
    Localizability(LocalizationCategory.NeverLocalize)]
    public class ShortToDecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            return value;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            decimal dvalue;
            // A failed parse returns UnsetValue, so "abc" is reported as a binding conversion
            // error. Parsing uses the current culture, not the culture argument.
            if (!decimal.TryParse(value.ToString(), out dvalue))
                return DependencyProperty.UnsetValue;

            return dvalue;
        }
    }

    public class SelectedItemConverter : IMultiValueConverter
    {
        //Converts the selected Item to the Container, Since both Container and SelecteItem
        //Are different types the Converter is used to convert them 
        //The SelectedItem of the TradeListView is a AutoGenClasses object (Having AutoNotification)
        //and the EditContainer is ListViewItem which can not be set to each other
        public object Convert(object[] values,
            Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            try
            {
                // Returning null for a null item means the target is cleared rather than given a
                // half-filled array.
                if (values[0] == null)
                {
                    return null;
                }
                // An item whose text is exactly "{x:Null}" is treated like null.
                if (values[0].ToString() == "{x:Null}")
                {
                    return null;
                }
                object member;
                member = values[1];
                object[] parameters = new object[2];
                if (member == null)
                {
                    parameters[0] = values[0];
                    parameters[1] = null;
                }
                else
                {
                    parameters[0] = values[0];
                    parameters[1] = member;
                }               
                return parameters;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(null, ex);
                return null;
            }
        }

        //No use of this, but required to implement Interface
        public object[] ConvertBack(object value,
            Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
