/*
 * Reads search keywords from an Excel workbook into keyWordlist and handles several window events.
 * LoadFromExcel opens the workbook through COM interop and adds one SearchKeyWord per keyword or
 * action found on each sheet. It then releases every COM object it opened in a finally block. The
 * previous and next buttons switch the shared result ListView between two column layouts,
 * animating widths through ResizeGridColumn. Edits to the search text store the new text and pulse
 * lockObject to wake a thread waiting on it.
 */
#pragma warning disable 1591

namespace Pelralix.TradeTiger.Tools {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Threading;
    using Excel = Microsoft.Office.Interop.Excel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// SmartSearchWindow
    /// </summary>
    public partial class SmartSearchWindow : System.Windows.Window {

        /// <summary>
        /// Builds entries from every worksheet whose name is not one of the six live keyword
        /// constants. Each data row gives a keyword in its first cell and, optionally, a
        /// comma-separated action list in its second. For example, a row with "Chart" and
        /// "Open,,Show" yields three entries, with ActionString "Chart", "Open" and "Show", all
        /// sharing Keyword "Chart".
        /// </summary>
        public void LoadFromExcel()
        {
            Microsoft.Office.Interop.Excel.Application myXLApp = new Microsoft.Office.Interop.Excel.Application();

            string ExcelFileToOpen = "c:/Test.xls"; /* path of the excel sheet location*/

            Microsoft.Office.Interop.Excel.Workbook mainWorkBook = null;
            Microsoft.Office.Interop.Excel._Worksheet myWorkSheet = null;
            // The finally block runs even if Open throws, so the null checks there guard objects
            // that were never assigned.
            try
            {
            mainWorkBook = myXLApp.Workbooks.Open(ExcelFileToOpen);

            myWorkSheet = (Microsoft.Office.Interop.Excel._Worksheet)mainWorkBook.Worksheets[1];/* move 1 work sheet to access*/


            
            // Worksheets are 1-based in COM, so the counter runs from 1 to Count inclusive.
            // Despite its name, it indexes sheets, not rows.
            for (int rowCounter = 1; rowCounter <= mainWorkBook.Worksheets.Count; rowCounter++)/* loop for reading the work sheets of the workbook*/
            {
                Microsoft.Office.Interop.Excel.Range currentRow = mainWorkBook.Worksheets.get_Item(rowCounter).UsedRange;
                int rowCount = currentRow.Rows.Count;
                int columnCount = currentRow.Columns.Count;
                string searchKeyWords = mainWorkBook.Worksheets.get_Item(rowCounter).Name;

                // A sheet whose name matches any of these constants is skipped entirely, including
                // the release of its used range.
                if (searchKeyWords != SSConstants.SS_KEYWORD_LIVE1
                    && searchKeyWords != SSConstants.SS_KEYWORD_LIVE2
                    && searchKeyWords != SSConstants.SS_KEYWORD_LIVE3
                    && searchKeyWords != SSConstants.SS_KEYWORD_LIVE4
                    && searchKeyWords != SSConstants.SS_KEYWORD_LIVE5
                    && searchKeyWords != SSConstants.SS_KEYWORD_LIVE6)
                {

                    // colCount is a row index starting at 2, so the first row of the used range is
                    // treated as a header and ignored. Cells on a Range are addressed relative to
                    // that range's top-left cell.
                    for (int colCount = 2; colCount <= rowCount; colCount++)/* loop for reading rows of the particular excel sheet*/
                    {
                        int exceptionnumer = 1;
                        if (currentRow.Cells[colCount, exceptionnumer] != null && currentRow.Cells[colCount, exceptionnumer].Value != null)
                        {
                            string keyWord = currentRow.Cells[colCount, exceptionnumer].Value.ToString();
                            string actionString = string.Empty;

                            // Convert.ToString turns a null cell value into an empty string, so an
                            // empty second cell leaves actionString empty instead of throwing.
                            if (!string.IsNullOrEmpty(Convert.ToString((object)currentRow.Cells[colCount, exceptionnumer + 1].Value)))
                                actionString = currentRow.Cells[colCount, exceptionnumer + 1].Value.ToString();

                            List<string> keyWordArray = new List<string> { keyWord};
                            if (actionString.Trim().Length > 0)
                                keyWordArray.AddRange(actionString.Split(',').Where(e => e != string.Empty).ToList());

                            for (int i = 0; i < keyWordArray.Count; i++)
                            {
                                
                                SSConstants.SS_Modules tempOpenModule = SSConstants.SS_Modules.NONE;
                            // The module is parsed from the row's keyword, not from
                            // keyWordArray[i], so every entry from one row gets the same
                            // OpenModule. If the keyword names no SS_Modules member, it falls back
                            // to NONE.
                            bool result = Enum.TryParse(keyWord.ToString(), out tempOpenModule);
                            
                            keyWordlist.Add(new SearchKeyWord
                            {
                                Keyword = keyWord,
                                ActionString = keyWordArray[i],
                                ExceptionText = string.Empty,
                                OpenModule = result ? tempOpenModule : SSConstants.SS_Modules.NONE
                            });
                            }
                        }
                    }
                    Marshal.ReleaseComObject(currentRow);
                }
            }

            }
            finally
            {
            ///cleanup
            GC.Collect();
            // Forcing a collection and waiting for finalizers lets the runtime release COM
            // references held by unreferenced wrappers. These include the Worksheets collections
            // fetched in the loop, which are released before the workbook and application.
            GC.WaitForPendingFinalizers();

            //release com objects to fully kill excel process from running in the background
            if (myWorkSheet != null)
            Marshal.ReleaseComObject(myWorkSheet);

            //close and release
            if (mainWorkBook != null)
            {
            // The workbook is closed before its wrapper is released, and the application is quit
            // last so no open workbook keeps Excel alive.
            mainWorkBook.Close();
            Marshal.ReleaseComObject(mainWorkBook);
            }

            //quit and release
            myXLApp.Quit();
            Marshal.ReleaseComObject(myXLApp);
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a single press starts a drag; presses that Windows counts as part of a double
            // click are ignored here.
            if (e.ClickCount == 1)
                this.DragMove();
        }

        private void btnModule_Click(object sender, RoutedEventArgs e)
        {
            popOpenModules.IsOpen = true;
        }

        private void TextBlock_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            ShowHistory();
        }

        private void ShowHistory()
        {
            try
            {
                // Any failure below, such as the list not being found, GridView being null, or
                // fewer than six columns, is reported through ErrorOccurred and not rethrown.
                ListView lv = FindChild<ListView>(SmartSearchWind, "SmartSearchLVList");
                GridView gridView = lv.View as GridView;

                // History layout: columns 0, 2 and 3 grow from zero, column 1 is hidden and column
                // 5 is fixed at 20. Column 4 is left untouched.
                ResizeGridColumn(gridView.Columns[0], 0, 200);
                ResizeGridColumn(gridView.Columns[2], 0, 100);
                ResizeGridColumn(gridView.Columns[3], 0, 100);

                gridView.Columns[1].Width = 0;
                gridView.Columns[5].Width = 20;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ErrorOccurred(
                                            "SmartSearchWindow.ShowHistory",
                                            ex.Message +
                                            Environment.NewLine +
                                            Environment.NewLine +
                                            ex.StackTrace);
            }
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            ShowFavorites();
        }

        private void ShowFavorites()
        {
            try
            {
                ListView lv = FindChild<ListView>(SmartSearchWind, "SmartSearchLVList");
                GridView gridView = lv.View as GridView;

                // Favorites layout reverses the history one: column 0 is set directly to 183,
                // column 1 grows to 20, and columns 2, 3 and 5 shrink to zero.
                gridView.Columns[0].Width = 183;
                ResizeGridColumn(gridView.Columns[1], 0, 20);
                ResizeGridColumn(gridView.Columns[3], 100, 0);
                ResizeGridColumn(gridView.Columns[2], 100, 0);
                ResizeGridColumn(gridView.Columns[5], 20, 0);
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ErrorOccurred(
                                             "SmartSearchWindow.ShowFavorites",
                                             ex.Message +
                                             Environment.NewLine +
                                             Environment.NewLine +
                                             ex.StackTrace);
            }
        }

        /// <summary>
        /// Animates a column's Width from fromWidth to toWidth. Each call builds its own
        /// storyboard, so the several calls in ShowHistory or ShowFavorites run side by side.
        /// Errors are reported, not thrown.
        /// </summary>
        private static void ResizeGridColumn(GridViewColumn column, double fromWidth, double toWidth)
        {
            try
            {
                 DoubleAnimation animateColumnWidth = new DoubleAnimation();
            animateColumnWidth.From = fromWidth;
            animateColumnWidth.To = toWidth;
            // Every column change takes 0.3 s. The To value is set as the column's own width, so it
            // is kept after the storyboard ends and later direct sets still apply.
            animateColumnWidth.Duration = new Duration(TimeSpan.FromSeconds(0.3));
            animateColumnWidth.FillBehavior = FillBehavior.Stop;
            column.Width = toWidth;

            Storyboard storyBoard = new Storyboard();
            storyBoard.Children.Add(animateColumnWidth);
            // The animation targets the column object itself through GridViewColumn.WidthProperty,
            // so no name scope is needed.
            Storyboard.SetTarget(animateColumnWidth, column);
            Storyboard.SetTargetProperty(animateColumnWidth, new PropertyPath(GridViewColumn.WidthProperty));
            storyBoard.Begin();
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ErrorOccurred(
                                             "SmartSearchWindow.ResizeGridColumn",
                                             ex.Message +
                                             Environment.NewLine +
                                             Environment.NewLine +
                                             ex.StackTrace);
            }
        }

        private void txtSearchText_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // The latest text and a request number of 1000 are written before the pulse so the
            // woken thread sees them.
            requestNumber = 1000;
            request = txtSearchText.Text;

            lock (lockObject)
            {
                // Pulse must be called while holding lockObject, otherwise Monitor throws. It
                // wakes at most one waiting thread, and if none is waiting the signal is lost.
                Monitor.Pulse(lockObject);
            }
        }
    }
}
