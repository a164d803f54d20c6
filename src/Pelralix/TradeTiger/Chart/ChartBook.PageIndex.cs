namespace Pelralix.TradeTiger.Chart
{
    using System;
    using System.Windows;

    // The chart book's page index and the two handlers of its window that need no other member
    // (the caption's close button and LocationChanged).
    public partial class ChartBook : Window
    {
        /// <summary>
        /// Zero-based index of the shown scrip in the chart book, set by SetChartBookTtle.
        /// </summary>
        int _TmpChartPageIndex;
        public int TmpChartPageIndex
        {
            get { return _TmpChartPageIndex; }
            set { _TmpChartPageIndex = value; }
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
