/*
 * Uses Excel through COM interop to keep a snapshot of a market watch grid. It opens or creates a
 * workbook, hides some columns and exports each recognised grid column in turn. It tears the
 * session down when the snapshot workbook closes. OpenWorkSheet has to succeed first, because it
 * sets the excelApp, workbooks and workbook fields that the later steps and the close handler
 * read. Grid reads and control updates go through marketWatchControl1's Dispatcher when the caller
 * is off the UI thread. One shared instance is handed out by Ref.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Runtime.InteropServices;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global.UAT;
using Microsoft.Office.Core;
using Pelralix.TradeTiger.Global;
using Application = Microsoft.Office.Interop.Excel.Application;
using Range = Microsoft.Office.Interop.Excel.Range;
using System.Windows.Threading;
using System.Threading;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class SnapToExcelList : IDisposable
    {
        #region PRIVATE METHODS


        // Hide / Show columns based on user selection
        private void HideColumns()
        {
            // Each name's 0-based position in arrColumnName, plus 1, gives the Excel column; for
            // example "Bid Rate" at index 2 hides column 3 (C). Row 8 is only a cell used to reach
            // the whole column. Only these four names are hidden; any other column stays visible,
            // and a name that is absent is skipped.
            if (arrColumnName.Contains("Bid Rate"))
            {
                // The range field is overwritten by each branch, so afterwards it holds only the
                // last cell touched.
                range = (Range)worksheet.Cells[8, (arrColumnName.ToList().IndexOf("Bid Rate") + 1)];
                range.EntireColumn.Hidden = true;
            }
            if (arrColumnName.Contains("Scrip Name"))
            {
                range = (Range)worksheet.Cells[8, (arrColumnName.ToList().IndexOf("Scrip Name") + 1)];
                range.EntireColumn.Hidden = true;
            }
            if (arrColumnName.Contains("LTP Change"))
            {
                range = (Range)worksheet.Cells[8, (arrColumnName.ToList().IndexOf("LTP Change") + 1)];
                range.EntireColumn.Hidden = true;
            }
            if (arrColumnName.Contains("% Change"))
            {
                range = (Range)worksheet.Cells[8, (arrColumnName.ToList().IndexOf("% Change") + 1)];
                range.EntireColumn.Hidden = true;
            }
        }

        // opens the given workbook, or creates it when it does not exist yet
        private bool OpenWorkSheet(string wName)
        {
            try
            {
                // Clearing worksheet first means a failed open cannot leave a sheet reference from
                // an earlier run in place.
                worksheet = null;
                bool IsNewBook = false;

                // Constructing Application starts an Excel instance. If COM activation fails, the
                // catch returns false before workbook or workbooks are touched.
                try
                {
                    // Create instace of Excel 
                    excelApp = new Application();
                }

                catch (System.Exception ex)
                {
                    // Excel could not be started, inform the user
                    GeneralEvents.Reference.LogEvent(this, ex.Message);
                    // Only the UI-thread branch shows the message box; the dispatcher branch
                    // queues a delegate with an empty body.
                    if (this.marketWatchControl1.Dispatcher.CheckAccess() == false)
                    {
                        marketWatchControl1.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                        {
                        });
                    }
                    else
                    {
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult res = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Excel sheet not found, Open excel sheet manually!", Constants.ApplicationTitle, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);    
                    }

                    return false;
                }

                // A missing file is created at once: a workbook is added and saved under wName in
                // xlWorkbookNormal format. IsNewBook records that this path was taken.
                if (!File.Exists(wName))
                {
                    IsNewBook = true;
                    workbook = excelApp.Workbooks.Add(1);
                    // workbooks is captured on both branches, because the close handler reads
                    // workbooks.Count to decide whether to quit Excel.
                    workbooks = excelApp.Workbooks;
                    workbook.SaveAs(wName, XlFileFormat.xlWorkbookNormal, miss, miss, miss, miss, XlSaveAsAccessMode.xlNoChange, miss, miss, miss, miss, Missing.Value);
                }
                else
                {
                    workbooks = excelApp.Workbooks;
                    // Every optional Open argument is left as Missing, so Excel uses its own
                    // defaults for read-only mode, format and passwords.
                    workbook = workbooks.Open(wName, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, Missing.Value, Missing.Value);
                }

                // Guarantees at least one worksheet by inserting a single sheet (Count 1) when the
                // book has none.
                if (workbook.Worksheets.Count < 1)
                    workbook.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, 1, System.Reflection.Missing.Value);
               
                // The activity record is written only for the order-sheet mode. Status "Process"
                // is paired with the "Close" record that Dispose writes, and NewSnap reports
                // whether the file was just created.
                if (isActiveOrderSheet)
                {
                    UATSnapToExcelWithOrder t = new UATSnapToExcelWithOrder();
                    t.Name = wName;
                    t.Status = "Process";
                    t.NewSnap = IsNewBook ? "Yes" : "No";
                    UATLogger.Log(t);
                }
                return true;
            }
            catch (System.Exception ee)
            {
                // Any interop failure after Excel started, such as SaveAs being refused, is logged
                // and reported to the caller as false.
                GeneralEvents.Reference.LogEvent(this, "Snap to excel open sheet : " + ee.Message);
                return false;
            }
            finally
            {
                // The finally block logs on every exit path, including the successful return and
                // both false returns.
                GeneralEvents.Reference.LogEvent("Snap To Excel - Work Book Name", "Snap To Excel");
            }
        }

        //function to get the number of visible rows in the order grid.
        private int InsertOrders()
        {
            // Stays 0 if reading the grid throws, so the caller then treats the grid as having no
            // rows.
            int ordersCount = 0;
            try
            {
                // VisibleRowCount belongs to a WPF grid, so callers off the UI thread use the
                // synchronous Invoke. This ensures ordersCount is assigned before the method
                // returns, unlike the BeginInvoke calls elsewhere.
                if (this.marketWatchControl1.Dispatcher.CheckAccess() == false)
                {
                    marketWatchControl1.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        ordersCount = marketWatchControl1.grdView.Grid.VisibleRowCount;
                    });
                }
                else
                {
                    ordersCount = marketWatchControl1.grdView.Grid.VisibleRowCount;
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.LogEvent(this, "Snap to excel order count : " + ex.ToString());
            }
            return ordersCount;
        }


        //Function to Expand the  Arrays based on columns and rows
        private void ResizeArray<T>(ref T[,] original, int rows, int cols)
        {
            // Copies each source row over the row-major flattened layout. Row i starts at i times
            // the old column count in the source and i times cols in the target. For example,
            // growing 2×3 to 4×5 moves row 1's three items from offset 3 to offset 5. rows and
            // cols must be at least the old sizes, or Array.Copy throws.
            T[,] newArray = new T[rows, cols];
            int minRows = original.GetLength(1);
            int minCols = cols;
            for (int i = 0; i <= original.GetLength(0) - 1; i++)
                Array.Copy(original, i * minRows, newArray, i * minCols, minRows);
            original = newArray;
        }

        // function to open the Snap_To_Excel sheet with the different sheet name based on the order sheet and Market Watch
        private void OpenSheet(int orderCount)
        {
            try
            {
                // displayHeaderList positions are 0-based and Excel columns are 1-based, hence the + 1. Row 8
                // only selects the cell; the whole column is hidden.
                if (displayHeaderList.Contains("Bid Rate"))
                {
                    range = (Range)worksheet.Cells[8, (displayHeaderList.IndexOf("Bid Rate") + 1)];
                    range.EntireColumn.Hidden = true;
                }
                if (displayHeaderList.Contains("Scrip Name"))
                {
                    range = (Range)worksheet.Cells[8, (displayHeaderList.IndexOf("Scrip Name") + 1)];
                    range.EntireColumn.Hidden = true;
                }
                if (displayHeaderList.Contains("LTP Change"))
                {
                    range = (Range)worksheet.Cells[8, (displayHeaderList.IndexOf("LTP Change") + 1)];
                    range.EntireColumn.Hidden = true;
                }

                // rg points at the Scrip Code column just below the order rows; with 5 orders and
                // Scrip Code at index 0 this is cell A13. If "Scrip Code" is absent, IndexOf gives
                // -1 and column 0, Excel throws, and the catch below ends the export.
                rg = (Range)worksheet.Cells[8 + orderCount, (displayHeaderList.IndexOf("Scrip Code") + 1)];

                int i = 0;

                // Each recognised column is exported at its own index in displayHeaderList. Unlisted names fall
                // to default and are not exported.
                while (i < displayHeaderList.Count)
                {
                    // IndexOf returns the first match, so a header that appears twice is exported
                    // at its first position each time it is met.
                    switch (displayHeaderList[i])
                    {
                        case "Bid Size": //COLUMN AS PER GRID FOR DATA INSERT
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Bid Size"));
                            break;

                        case "Bid Price":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Bid Price"));
                            break;

                        case "Ask Price":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Ask Price"));
                            break;

                        case "Ask Size":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Ask Size"));
                            break;

                        case "I-Sec":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("I-Sec"));
                            break;

                        case "Type":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Type"));
                            break;

                        case "Status":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Status"));
                            break;

                        case "Strike Price":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Strike Price"));
                            break;

                        case "Option Type":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Option Type"));
                            break;

                        case "Expiry Date":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Expiry Date"));
                            break;

                        case "Instrument":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Instrument"));
                            break;

                        case "TopGainers":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("TopGainers"));
                            break;

                        case "Top Losers":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Top Losers"));
                            break;

                        case "Bid Rate":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Bid Rate"));
                            break;

                        case "LTP Change":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("LTP Change"));
                            break;

                        case "Scrip Name":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Scrip Name"));
                            break;

                        case "% Change":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("% Change"));
                            break;

                        case "Open":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("Open"));
                            break;

                        case "High":
                            ExportSnapDataToExcel(orderCount, displayHeaderList.IndexOf("High"));
                            break;

                        default:
                            break;

                    }
                    i++;
                }
            }
            catch (System.Exception ee)
            {
                // An exception stops the loop; columns already written stay in the sheet.
                GeneralEvents.Reference.LogEvent(this, "Snap To excel Open Sheet : " + ee.Message);
            }
        }
        #endregion

        #region PUBLIC METHODS
        // show the excel True / false
        public bool IsExcelOpen()
        {
            try
            {
                // Both a null excelApp and a hidden window count as not open. A released COM
                // wrapper (InvalidComObjectException) also yields false instead of throwing, so
                // this can be polled after teardown.
                if (excelApp != null)
                {
                    if (excelApp.Visible)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (InvalidComObjectException)
            {
                return (false);
            }
            catch (System.Exception)
            {
                return (false);
            }
        }

        //function to get active sheet in minimize want to make to Normal size.
        public void ActiveWorkSheet()
        {
            try
            {
                // A minimized window is restored before Visible is set, so the sheet actually
                // appears. A null excelApp throws here and is only logged.
                if (excelApp.WindowState == XlWindowState.xlMinimized)
                {
                    excelApp.WindowState = XlWindowState.xlNormal;
                }
                excelApp.Visible = true;
            }
            catch (System.Exception ee)
            {
                GeneralEvents.Reference.LogEvent(this, "Snap to excel : " + ee.ToString());
            }
        }

        // function to Close the active sheet and write the close log, retrying up to 2 times. 
        private void CloseActiveSheet(object state)
        {
            try
            {
                // The close record is written once, before the upload attempts.
                UATSnapToExcel_Close uATSnapToExcel_Close = new UATSnapToExcel_Close();
                uATSnapToExcel_Close.Name = TCfileName;
                UATLogger.Log(uATSnapToExcel_Close);

                int i = 0;
                // Retries only on IOException, with up to three attempts 10 seconds apart. Trace:
                // failure 1 gives i=1 and a sleep, failure 2 gives i=2 and a sleep, failure 3
                // gives i=3 and a break. This runs on a thread-pool thread, so the sleeps do not
                // block the UI. Any other exception leaves through the outer catch.
                while (true)
                {
                    try
                    {
                        UATFile uATFile = new UATFile();
                        uATFile.TranCode = 10202;
                        UserActivityTracking.SendFileToServer((String)state, uATFile);
                        break;
                    }
                    catch (IOException)
                    {
                        i++;
                        if (i > 2) break;
                        Thread.Sleep(10000);
                    }
                }
            }
            catch (System.Exception ee)
            {
                GeneralEvents.Reference.LogEvent(this, "Snap to excel: " + ee.ToString());
            }
        }

        // Funtion to close the Workbook and Excel sheet process
        private void ClostWorkBook(Workbook workBook, ref bool cancel)
        {
            try
            {
                // Matches the closing workbook by the file name in its first window caption.
                // Teardown below runs only when this is the snapshot workbook (TCfileName); other
                // workbooks closing skip it.
                string closingBookName = Path.GetFileName(workBook.Windows[1].Caption.ToString());

                // string.Compare here is case-sensitive and culture-aware, so a caption differing
                // only in letter case does not match.
                if (string.Compare(TCfileName, closingBookName) == 0)
                {
                    // The toggle flag is cleared before StopSnap, so a later menu click starts
                    // from the off state.
                    evaluateMarketWatch = false;
                    StopSnap();

                    // Excel is quit only when at most one workbook remains, so other workbooks
                    // open in the same instance are left running.
                    if (workbooks.Count <= 1)
                        excelApp.Quit();

                    // After the references are released, GC.Collect followed by
                    // WaitForPendingFinalizers finalizes the runtime callable wrappers, so Excel
                    // can exit once no COM references remain.
                    ReleaseExcelObjects();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    if (marketWatchControl1 != null)
                    {
                        //execute in UI thread
                        if (this.marketWatchControl1.Dispatcher.CheckAccess() == false)
                        {
                            // Re-enabling the snap command is queued asynchronously so the Excel
                            // event thread is not blocked.
                            marketWatchControl1.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                            {
                                marketWatchControl1.SnapToExcelEnable();
                            });
                        }
                        else
                        {
                            //execute in Non-UI thread
                            marketWatchControl1.SnapToExcelEnable();
                        }
                    }
                }

                // Queued for every workbook close, whether or not it matched TCfileName.
                bool t = ThreadPool.QueueUserWorkItem(new WaitCallback(CloseActiveSheet), TCfullPath);


                // UpdateColumnDataIndex runs for every workbook close, not only the snapshot one.
                if (marketWatchControl1.Dispatcher.CheckAccess() == false)
                {
                    marketWatchControl1.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        marketWatchControl1.UpdateColumnDataIndex();
                    });
                }
                else
                {
                    //execute in Non-UI thread
                    marketWatchControl1.UpdateColumnDataIndex();
                }

                // Drops this control's entry from the shared SnappedWatchItems map.
                if (MarketWatchControl.SnappedWatchItems.ContainsKey(marketWatchControl1))
                {
                    var count = MarketWatchControl.SnappedWatchItems.Remove(marketWatchControl1);
                }
            }
            catch (System.Exception ee)
            {
                GeneralEvents.Reference.LogEvent(this, "Snap to Excel Close : " + ee.Message);
            }
        }

        // function to save a copy of the default Snap_To_Excel workbook
        private void OpenDefaultsnapToExcel(string path)
        {
            try
            {
                // This instance is kept only in a local variable, separate from excelApp.
                Application m_oldexcelapp = new Application();
                m_oldexcelapp.Visible = true;
                // Opens the template at TCfullPath read-only and saves a copy to path. The Excel instance
                // is left visible with the template open.
                m_oldexcelapp.Workbooks.Open(TCfullPath,
                              0, true, 5, "", "", true,
                              XlPlatform.xlWindows, "\t",
                              false, false, 0, true, 1, 0).SaveCopyAs(path);
            }
            catch (System.Exception ee)
            {
                GeneralEvents.Reference.LogEvent(this, "Snap to excel ,default open  : " + ee.Message);
            }
        }

        //Event send to Excel , visible to true or false.
        private void SnapToExcel_Action(CommandBarButton button, ref bool e)
        {
            try
            {
                // Each click flips the flag. A snap is taken only on the switch to true, so the
                // next click turns evaluation off without taking a snap.
                evaluateMarketWatch = !evaluateMarketWatch;

                if (evaluateMarketWatch)
                {
                    TakeSnap();
                }
            }
            catch (System.Exception ee)
            {
                GeneralEvents.Reference.LogEvent(this, "Snap To excel Action  : " + ee.ToString());
            }
        }

        //Funtion to Instantiate the SnapToExcel
        public static SnapToExcelList Ref
        {
            get
            {
                // The first access builds the instance and gives it an empty BindingList<Tick>. If
                // construction throws, the error is logged, null is returned and the next access
                // tries again.
                if (instance == null)
                {
                    try
                    {
                        instance = new SnapToExcelList();
                        instance.myWatchItems = new BindingList<Tick>();
                    }
                    catch (System.Exception ee)
                    {
                        GeneralEvents.Reference.LogEvent(instance, ee.Message);
                    }
                }
                return instance;
            }
        }
        // function to dispose the Excel instance occurrence
        public void Dispose()
        {
            // Writes the "Close" record that pairs with the "Process" record from OpenWorkSheet,
            // then stops the snap. Excel itself is not quit here.
            if (isActiveOrderSheet)
            {
                UATSnapToExcelWithOrder t = new UATSnapToExcelWithOrder();
                t.Name = TCfullPath;
                t.Status = "Close";
                UATLogger.Log(t);
            }
            StopSnap();
            GC.SuppressFinalize(this);
        }
        #endregion

        //Function to Create Menu items get in excel Application.
        private CommandBarButton CreateMenu(CommandBarPopup modification, string menuName)
        {
            CommandBarControl MenuItems = null;
            try
            {
                // The fifth argument is Temporary = true, so the button is not saved into Excel's
                // command bars.
                MenuItems = modification.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                MenuItems.Caption = menuName;
                MenuItems.Visible = true;
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.LogEvent(this, "Snap to excel create menu : " + ex.Message);
            }
            // Returns null after logging if the add failed, since MenuItems keeps its initial
            // null.
            return (CommandBarButton)MenuItems;
        }
    }
}
