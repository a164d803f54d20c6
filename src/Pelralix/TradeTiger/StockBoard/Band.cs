/*
 * Band and Column describe grouped grid headers: a Band is a top header over one or more Columns,
 * and each Column pairs a caption with the data field it shows. BandTemplateSelector picks a
 * band's template by its child count, looking up the template by resource key from the container
 * element.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// ChildColumns is not created by the constructor, so it must be assigned before the template
    /// selector reads its Count.
    /// </summary>
    public class Band
    {
        string header;
        ObservableCollection<Column> childColumns;

        public Band() { }

        public string Header
        {
            get
            {
                return header;
            }

            set
            {
                header = value;
            }
        }

        public ObservableCollection<Column> ChildColumns
        {
            get
            {
                return childColumns;
            }

            set
            {
                childColumns = value;
            }
        }
    }
    public class Column
    {
        string header;
        string fieldName;
        public Column() { }
        public string Header
        {
            get
            {
                return header;
            }

            set
            {
                header = value;
            }
        }

        /// <summary>
        /// Names the data column the grid cell binds to; the peers view sets it to the full
        /// DataTable column name.
        /// </summary>
        public string FieldName
        {
            get
            {
                return fieldName;
            }

            set
            {
                fieldName = value;
            }
        }
    }

    public class BandTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var Dep = container as FrameworkElement;
            var temp = item as Band;
            // Exactly one child column selects "NoSubTemplate"; any other count, zero included,
            // selects "HasSubTemplate".
            if (temp.ChildColumns.Count == 1)
                return Dep.FindResource("NoSubTemplate") as DataTemplate;
            else
                return Dep.FindResource("HasSubTemplate") as DataTemplate;
        }
    }
    
}
