using DevExpress.Xpf.Grid;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// This gets the recommendation group id of a grid row by using IMultiValueConverter method.
    /// </summary>
    public class MyConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension without
        /// declaring a resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// This is the IMultiValueConverter method override.
        /// </summary>
        /// <param name="values">First value is the TableView Control and second value is the rowhandle in grid.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">An object to pass as a parameter to help the operation.</param>
        /// <param name="culture">An object to pass as a parameter to help the operation.</param>
        /// <returns>Returns the recommendation group id of the row, or null.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The first value must be the grid's TableView; anything else gives null, so the
            // binding shows nothing.
            TableView tbView = values[0] as TableView;

            if (tbView == null)
                return tbView;

            GridControl gridControl = tbView.Grid;

            // Rows are looked up only when the grid is not bound to a SimpleResearchCall list; for
            // that list the result is always null.
            var bindingList = gridControl.ItemsSource as BindingList<SimpleResearchCall>;
            if (bindingList == null)
            {
                try
                {
                    // The second value is the row handle and must be a boxed int, otherwise the
                    // cast throws into the catch below.
                    int key = (int)values[1];
                    // Rows that are not AdvancedResearchCall give no group id.
                    var row = gridControl.GetRow(key) as AdvancedResearchCall;
                    if (row != null)
                        return row.RecommendationGroupId.ToString();
                }
                catch (Exception ex)
                {
                    // The row count and handle are logged with the exception so a stale handle can
                    // be told apart from a bad row.
                    string rowHandle = values[1] == null ? null : values[1].ToString();
                    Global.ApplicationLogger.LogError(Global.GeneralEvents.Reference, null,
                        "Unable to read the grid row. Row count: " + tbView.DataControl.VisibleRowCount.ToString() + ", row handle: " + rowHandle);
                    Global.ApplicationLogger.LogError(Global.GeneralEvents.Reference, Global.GeneralExtensions.GetLineNumber(), ex);
                }
            }
            // Every case that yields no group id, including errors, ends here with null.
            return null;
        }

        /// <summary>
        /// This is the IMultiValueConverter method override.
        /// </summary>
        /// <param name="value">The value produced by the binding target.</param>
        /// <param name="targetTypes">The types to convert to.</param>
        /// <param name="parameter">An object to pass as a parameter to help the operation.</param>
        /// <param name="culture">An object to pass as a parameter to help the operation.</param>
        /// <returns>Throw the not implemented exception.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// This set ExpanderState by using IMultiValueConverter method.
    /// </summary>
    public class MyConverterExpanderState : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// This is the IMultiValueConverter method override.
        /// </summary>
        /// <param name="values">First value is the TableView Control and second value is the rowhandle in grid.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">An object to pass as a parameter to help the operation.</param>
        /// <param name="culture">An object to pass as a parameter to help the operation.</param>
        /// <returns>Returns a visibility as per if data is null then collapse or visible.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Without a TableView there is no row to inspect, so the detail section is hidden.
            TableView tableView = values[0] as TableView;
            if (tableView == null)
                return Visibility.Collapsed;
            GridControl grid = tableView.Grid;
            var bindingList = grid.ItemsSource as BindingList<SimpleResearchCall>;
            // Any source other than a SimpleResearchCall list always shows the detail section.
            if (bindingList == null)
            {
                return Visibility.Visible;
            }
            // The row handle must be a boxed int; this cast sits outside the try, so a wrong type
            // is not caught here.
            int key = (int)values[1];
            // An empty list hides the section, because the first item decides what kind of calls
            // the grid holds.
            if (bindingList.Count > 0)
            {
                // Here I need to check whether it is AdvancedResearchCalls. If it is AdvancedResearchCalls I need to show Empty border
                // In the expander grid. If it is BasicResearchCalls then I need to hide it.
                if (bindingList[0].GetType() == typeof(AdvancedResearchCall))
                {

                    // Errors while reading the row are logged and the section is hidden.
                    try
                    {
                        var bindingList1 = bindingList.OfType<AdvancedResearchCall>();
                        var row = tableView.Grid.GetRow(key) as AdvancedResearchCall;
                        // The section shows only when at least one call in the list shares the
                        // row's recommendation group id.
                        if (bindingList1.Where(e => e.RecommendationGroupId.ToString() == row.RecommendationGroupId.ToString()).Count() == 0)
                        {
                            return Visibility.Collapsed;
                        }
                        return Visibility.Visible;
                    }
                    catch (Exception ex)
                    {
                        string rowHandle = values[1] == null ? null : values[1].ToString();
                        Global.ApplicationLogger.LogError(Global.GeneralEvents.Reference, null,
                            "Unable to read the grid row. Row count: " + tableView.DataControl.VisibleRowCount.ToString() + ", row handle: " + rowHandle);
                        Global.ApplicationLogger.LogError(Global.GeneralEvents.Reference, Global.GeneralExtensions.GetLineNumber(), ex);
                    }

                }
            }
            // Every other path, including errors, hides the section.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// This is the IMultiValueConverter method override.
        /// </summary>
        /// <param name="value">The value produced by the binding target.</param>
        /// <param name="targetTypes">The types to convert to.</param>
        /// <param name="parameter">An object to pass as a parameter to help the operation.</param>
        /// <param name="culture">An object to pass as a parameter to help the operation.</param>
        /// <returns>Throw the not implemented exception.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
