/*
 * Lists a chart's bars and indicator values in a grid with export and print buttons. LoadData
 * stores the ChartContainer, shows a loading message and starts a background thread that calls
 * GetData. The resulting DataTable is passed back to the UI thread through the dispatcher, where
 * the grid is bound, columns are shown or hidden by data type and the window is sized. GetData
 * first builds the columns (eight fixed bar fields, then the indicator results) and then one row
 * per bar. It reads everything from _chart, so LoadData or ParentControl must set the chart before
 * GetData is called directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.WpfChart
{
    public partial class TickListing
    {
        /// <summary>
        /// Set by LoadData; of these three, GetData reads only _chart.
        /// </summary>
        ChartDataHolder _ChartData;
        GraphKey _Graph;
        ChartContainer _chart;
        /// <summary>
        /// The chart container the listing belongs to (the one LoadData lists).
        /// </summary>
        public ChartContainer ParentControl
        {
            get { return _chart; }
            set { _chart = value; }
        }



        /// <summary>
        /// Only builds the view and applies the theme; nothing is listed until LoadData is called.
        /// </summary>
        public TickListing()
        {
            InitializeComponent();
            this.GetCurrentTheme();
            
        }


        public void LoadData(ChartContainer chart)
        {
            try
            {
                _chart = chart; //chart is ChartContainer object
                _ChartData = chart.chartData;
                _Graph = chart.GraphKey;

                // Export and print stay hidden while the table is being built; the dispatcher
                // callback below shows them again once the grid is bound.
                txtLoadingData.Visibility = Visibility.Visible;
                btnExportData.Visibility = Visibility.Collapsed;
                btnPrint.Visibility = Visibility.Collapsed;
                gridData.IsEnabled = true;                

                // GetData runs off the UI thread; only the finished DataTable is handed back to
                // the dispatcher.
                _thrStart = new ThreadStart(() =>
                {
                    var dt = GetData();

                    // Grid and window properties belong to the UI thread, so binding and layout
                    // are queued on the dispatcher at Send, its highest priority.
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send,
                                                             new ThreadStart(() =>
                                                                                 {
                                                                                     gridData.ItemsSource = dt;

                                                                                     // Minute data hides the typing-time and close-price
                                                                                     // columns, and any other data type shows them again,
                                                                                     // so reloading for a different chart restores them.
                                                                                     if (chart.GraphKey.DataType == Constants.GraphDataType.MIN)
                                                                                     {
                                                                                         gridData.Columns[Common.COL_COLUMN_NAME_TYPING_TIME_COLUMN].Visible = false;
                                                                                         gridData.Columns[Common.COL_COLUMN_NAME_CLOSE_PRICE_COLUMN].Visible = false;
                                                                                     }
                                                                                     else
                                                                                     {
                                                                                         gridData.Columns[Common.COL_COLUMN_NAME_TYPING_TIME_COLUMN].Visible = true;
                                                                                         gridData.Columns[Common.COL_COLUMN_NAME_CLOSE_PRICE_COLUMN].Visible = true;
                                                                                     }

                                                                                     txtLoadingData.Visibility = Visibility.Collapsed;
                                                                                     btnExportData.Visibility = Visibility.Visible;
                                                                                     btnPrint.Visibility = Visibility.Visible;

                                                                                     // Width is 60 per column, clamped to 400..800. The
                                                                                     // eight fixed columns alone give 480; five would
                                                                                     // give 300 and be raised to 400; fifteen would give
                                                                                     // 900 and be cut to 800.
                                                                                     double width = gridData.Columns.Count * 60;
                                                                                     this.Width = width < 400 ? 400 : width > 800 ? 800 : width;
                                                                                     // Best fit measures only the rows currently on
                                                                                     // screen.
                                                                                     tableView.BestFitMode = BestFitMode.VisibleRows;
                                                                                     tableView.BestFitColumns();
                                                                                 }));
                
                });
                // The thread is neither joined nor kept, so LoadData returns at once, and its
                // catch only sees errors raised before the thread starts.
                var thr = new Thread(_thrStart);
                thr.Start();

            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.OnDebugExceptionLog(
                    TradeTigerLanguage.GetLanguageTranslation(MethodBase.GetCurrentMethod().DeclaringType.FullName), ex);
            }
        }

        /// <summary>
        /// Always returns the table. On any exception, the error is logged and the columns and rows
        /// built so far are returned, so callers never get null.
        /// </summary>
        public DataTable GetData()
        {
            DataTable dt = new DataTable();
            try
            {
                // The fixed columns come first and in this order, because rows are filled by
                // position and each row's first eight cells follow the same order.
                var dc = dt.Columns.Add(Common.COL_COLUMN_NAME_HEADER_COLUMN, typeof(string));
                dc = dt.Columns.Add(Common.COL_COLUMN_NAME_TYPING_TIME_COLUMN, typeof(string));
                dc = dt.Columns.Add(Common.COL_COLUMN_NAME_PRICE_COLUMN, typeof(float));
                dc = dt.Columns.Add(Common.COL_COLUMN_NAME_OPEN_PRICE_COLUMN, typeof(float));
                dc = dt.Columns.Add(Common.COL_COLUMN_NAME_HIGH_PRICE_COLUMN, typeof(float));
                dc = dt.Columns.Add(Common.COL_COLUMN_NAME_LOW_PRICE_COLUMN, typeof(float));
                dc = dt.Columns.Add(Common.COL_COLUMN_NAME_VOLUME_COLUMN, typeof(long));
                dc = dt.Columns.Add(Common.COL_COLUMN_NAME_CLOSE_PRICE_COLUMN, typeof(float));


                // Studies with the three excluded names get no columns or cells. The query is
                // lazy, so the row loop below runs it again against DicStudies as it stands at
                // that time.
                IEnumerable<KeyValuePair<string, IStudy>> lstStudies =
                _chart.DicStudies.Where(x => x.Value.StudyName != Common.COL_INDICATOR_VALUE_VOLUME_FLOW && x.Value.StudyName != Common.COL_INDICATOR_NAME_PIVOT_POINTS_VALUE && x.Value.StudyName != Common.COL_FIELD_TITLE_SET);
                foreach (var indicator in lstStudies)
                {
                    // Takes the trailing digits of the study key as its number, so keys ending
                    // in 10 and 0 yield 10 and 0. A key that does not end in a digit makes
                    // Parse throw, and the outer catch then returns the table with whatever
                    // columns were added so far.
                    var num = Int32.Parse(new string(indicator.Key.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray()));

                    foreach (string namingIndicatorResult in indicator.Value.DicIndicatorResults.Keys)
                    {
                        if (string.Equals(namingIndicatorResult, Common.COL_RESULT_NAME_RESULT_DATA_RESULT_VALUE, StringComparison.OrdinalIgnoreCase))
                        {
                            // Shared result names are added only once; when several studies
                            // produce them, the row loop below fills the column from the first.
                            if (!dt.Columns.Contains(namingIndicatorResult))
                                dt.Columns.Add(namingIndicatorResult, typeof(int));
                        }
                        else if (string.Equals(namingIndicatorResult, Common.COL_RESULT_NAME_RESULT_DATA_PM_POS_VALUE, StringComparison.OrdinalIgnoreCase) ||
                                 string.Equals(namingIndicatorResult, Common.COL_RESULT_NAME_RESULT_DATA_PIVOT_POINT_LINE_VALUE, StringComparison.OrdinalIgnoreCase) ||
                                 string.Equals(namingIndicatorResult, Common.COL_RESULT_NAME_RESULT_DATA_PIVOT_POINT_LINE_1_VALUE, StringComparison.OrdinalIgnoreCase) ||
                                 string.Equals(namingIndicatorResult, Common.COL_RESULT_NAME_RESULT_DATA_PIVOT_POINT_LINE_2_VALUE, StringComparison.OrdinalIgnoreCase))
                        {
                            // PM position and pivot line results share one float column per name
                            // across all studies, named by the result name alone.
                            if (!dt.Columns.Contains(namingIndicatorResult))
                                dt.Columns.Add(namingIndicatorResult, typeof(float));
                        }
                        else
                        {
                            // Every other result gets one column per study, named by result name,
                            // separator and study number. Two studies with the same result name
                            // and keys ending in 1 and 2 therefore get two separate columns.
                            string columnName = string.Concat(namingIndicatorResult, Common.COL_GENERAL_VALUE_SEPARATOR, num);
                            if (!dt.Columns.Contains(columnName))
                                dt.Columns.Add(columnName, typeof(float));
                        }
                    }
                }

                // Rows come from the series stored under the default key, copied into a list so it
                // can be read by position.
                var lstData = _chart.DicGraph[Pelralix.TradeTiger.Global.Constants.DEFAULT_KEY];
                var lst = lstData.Select(x => x).ToList();
                // Walks the list from the last entry to the first, so the last entry of the series
                // becomes the first row. The index keeps each entry's position in the series, and
                // results stored by position are looked up by that index.
                for (int i = lst.Count - 1; i >= 0; i--)
                {
                    int index = i;
                    var data = lst[i];
                    // The first eight cells are strings in the fixed column order; Rows.Add
                    // converts each one to its column's type.
                    var dr = new List<string>
                    {
                        (data.TradedDateTime.ToString(Common.COL_GENERAL_VALUE_INDEX_COLUMN)),
                        (data.LetestTradedDateTime==null?Common.COL_COLUMN_VALUE_NULL_VALUE:data.LetestTradedDateTime.ToString()),
                        (data.Price.ToString()),
                        (data.OpenPrice.ToString()),
                        (data.HighPrice.ToString()),
                        (data.LowPrice.ToString()),
                        (data.Volume.ToString()),
                        (data.ClosePrice.ToString())
                    };

                    // Key for results stored by bar time instead of position: traded time,
                    // separator, then latest traded time, or nothing when that is null.
                    string key = data.TradedDateTime.ToString() + Common.COL_GENERAL_VALUE_SEPARATOR +
                                 (data.LetestTradedDateTime == null ? string.Empty : data.LetestTradedDateTime.ToString());

                    // Lets only the first study's result value fill the single shared result
                    // column in each row.
                    bool resultValueAdded = false;
                    foreach (KeyValuePair<string, IStudy> indicator in lstStudies)
                    {
                        foreach (var studyResult in indicator.Value.DicIndicatorResults)
                        {
                            try
                            {
                                if (string.Equals(studyResult.Key, Common.COL_RESULT_NAME_RESULT_DATA_RESULT_VALUE, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (resultValueAdded)
                                        continue;
                                    resultValueAdded = true;
                                    dr.Add((studyResult.Value.Find(x => x.Index == index).Value).ToString(Common.COL_COLUMN_VALUE_NULL_VALUE));  
                                }
                                else if (string.Equals(studyResult.Key, Common.COL_RESULT_NAME_RESULT_DATA_PM_POS_VALUE, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(studyResult.Key, Common.COL_RESULT_NAME_RESULT_DATA_PIVOT_POINT_LINE_VALUE, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(studyResult.Key, Common.COL_RESULT_NAME_RESULT_DATA_PIVOT_POINT_LINE_1_VALUE, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(studyResult.Key, Common.COL_RESULT_NAME_RESULT_DATA_PIVOT_POINT_LINE_2_VALUE, StringComparison.OrdinalIgnoreCase))
                                {
                                    // Looked up by bar position and formatted with two decimals,
                                    // so 12.3456 becomes 12.35; the else branch below looks
                                    // results up by the time key instead.
                                    dr.Add(studyResult.Value.Find(x => x.Index == index).Value.ToString("F2"));  
                                }
                                else
                                {
                                    dr.Add((studyResult.Value.Find(x => x.Key == key).Value).ToString("F2"));  
                                }
                            }
                            catch (NullReferenceException) {  dr.Add(Common.COL_COLUMN_VALUE_NULL_VALUE); }
                            catch (Exception) { dr.Add(Common.COL_COLUMN_VALUE_NULL_VALUE); }
                        }
                    }

                    // Rows.Add fills the columns by position from this array. A cell that cannot
                    // be converted to its column's type throws, and the outer catch then returns
                    // the rows added before it.
                    object[] parameters = null;
                    parameters = dr.ToArray<object>();
                    DataRow row = dt.Rows.Add(parameters);
                }
                return dt;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.OnDebugExceptionLog(
                    TradeTigerLanguage.GetLanguageTranslation(MethodBase.GetCurrentMethod().DeclaringType.FullName), ex);
                // Returning the partly built table lets the dispatcher callback still bind the
                // grid and show the buttons.
                return dt;
            }

        }
        
    }
}
