using System.Collections;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// The chart's list helpers that IndicatorTool calls.
    /// </summary>
    public static partial class CommonFunctions
    {
        /// <summary>
        /// Shows the items in the list view (null empties it, as IndicatorTool does before it rebuilds its list).
        /// </summary>
        public static void SetListViewSource(ListView listView, IEnumerable source)
        {
            listView.ItemsSource = source;
        }
    }
}
