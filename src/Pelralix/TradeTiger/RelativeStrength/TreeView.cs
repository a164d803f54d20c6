/*
 * Provides WPF binding helpers and input checks. TreeViewFullPath builds a "Parent\Item" label
 * from the headers of TreeViewItem elements. StringToBoolConverter maps its input to a bool.
 * QuantityRule and PriceRule check text typed into bound fields and return the message shown when
 * it fails. None of the converters can convert back.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Core;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public class TreeViewFullPath : IValueConverter
    {
        // Default constructor.
        public TreeViewFullPath()
        {
        }

        #region IValueConverter Members

        // Convert from source to UI values.
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            StringBuilder returnValue = new StringBuilder();
            try
            {
                TreeViewItem item = value as TreeViewItem;
                if (item != null)
                {

                    // The item's container owner is its parent item, or the TreeView itself for a
                    // top-level item. The cast gives null for the TreeView, so a top-level item
                    // shows only its own header.
                    TreeViewItem parent = ItemsControl.ItemsControlFromItemContainer(item)
                    as TreeViewItem;
                    if (parent != null)
                    {
                        // Only one level is added. An item "C" under "B" under "A" gives "B\C".
                        returnValue.Append(parent.Header + "\\");
                    }
                    returnValue.Append(item.Header.ToString());
                }
            }
            catch (Exception ex)
            {
                // Failures become the displayed text instead of being thrown. A null Header is one
                // example.
                return ex.ToString();
            }
            return returnValue.ToString();
        }

        // UI is read-only
        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

    } 

    
    [ValueConversion(typeof(string), typeof(bool))]
    public class StringToBoolConverter : IValueConverter
    {
        public StringToBoolConverter()
        {
        }
        public object Convert(object value, Type targetType, 
            object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // True is returned for any value, whatever its text.
                return true;

            }
            catch (System.ArgumentException ex)
            {
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class QuantityRule : ValidationRule
    {
        public QuantityRule()
        {
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // An empty string fails before any pattern test.
            if (string.IsNullOrEmpty(value.ToString()))
            {
                return new ValidationResult(false, "Enter Quantity!!");
            }

            else
                if (new Regex("^[0-9]+$").IsMatch((string)value))
                {
                    // Digits beyond 32767, for example "40000", do not parse and are rejected.
                    // Leading zeros pass, so "007" is accepted as 7.
                    short quantity;
                    // The lower bound also rejects "0".
                    if (!short.TryParse((string)value, out quantity) || quantity < 1)
                    {
                        return new ValidationResult(false, "Enter Quantity!!");
                    }
                    else
                    {
                        return new ValidationResult(true, null);
                    }
                }
                else
                {
                    return new ValidationResult(false, "Enter Quantity!!");
                }
        }


    }

    public class PriceRule : ValidationRule
    {
        public PriceRule()
        {
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (string.IsNullOrEmpty(value.ToString()))
            {
                return new ValidationResult(false, "Enter Price!!");
            }

            else
                if (new Regex("^[0-9]*\\.?[0-9]+$").IsMatch((string)value))
                {
                    // The lower bound rejects zero, so "0.000" fails and "0.001" passes.
                    // Convert.ToDecimal uses the invariant culture, so the "." is always read as
                    // the decimal separator.
                    if (Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture) < 0.001M)
                    {
                        return new ValidationResult(false, "Enter Price!!");
                    }
                    else
                    {
                        return new ValidationResult(true, null);
                    }
                }
                else
                {
                    return new ValidationResult(false, "Enter Price!!");
                }

           
        }


    }
}
