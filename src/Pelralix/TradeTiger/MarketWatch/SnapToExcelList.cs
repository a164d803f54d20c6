/*
 * Keeps Excel worksheets in step with a market watch grid's tick list. The constructor first
 * checks the licensed scrip limit across every snapped watch, then registers this control's list
 * in SnappedWatchItems. List-change events are marshalled to the control's dispatcher thread.
 * There each change type either queues rounded ticks on excelQueue, adds mirror formulas, deletes
 * rows, or clears and rebuilds the sheet. The order of snappedScripCodes sets each scrip's
 * worksheet row. The static maps and queues are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.OrderServices;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.CustomMessageBox;
using static Pelralix.TradeTiger.Global.Constants;


namespace Pelralix.TradeTiger.MarketWatch
{
    #region NEW_EXCEL_DOCUMENT


    public partial class SnapToExcelList : IDisposable
    {
        /// <summary>
        /// Static and volatile, so one reference is shared by all instances and read fresh across
        /// threads; nothing shown here assigns it.
        /// </summary>
        private static volatile SnapToExcelList instance = null;
        public string WatchName;
        public bool isPredefined;
        private string TCfullPath = "";
        private string TCfileName = "";
        /// <summary>
        /// Missing.Value is the Interop placeholder passed for omitted optional COM arguments.
        /// </summary>
        private object miss = System.Reflection.Missing.Value;
        private BindingList<Tick> myWatchItems;
        private MarketWatchControl marketWatchControl1;
        public Thread tExcel = null;
        public Thread tDicTicks = null;
        public System.Data.DataTable dtTemp;
        /// <summary>
        /// Ticks waiting to be written to Excel; code here only enqueues them, after rounding LTP,
        /// and only for snapped scrip codes.
        /// </summary>
        public CQueue<Tick> excelQueue;
        /// <summary>
        /// These static maps and queues belong to the type, not to a snapped watch, so every
        /// instance reads and writes the same order data.
        /// </summary>
        public static Dictionary<string, OrderFormat> dicExcelSheruidvsOrderFormat = new Dictionary<string, OrderFormat>();
        public static CQueue<CObject> OrderRespQueue = new CQueue<CObject>();
        public static Dictionary<int, int> dicExcelidVsTTSheruid = new Dictionary<int, int>();
        public static Dictionary<string, int> dicTTSheruIDvsSheruID2L = new Dictionary<string, int>();
        public static Dictionary<long, string> dicExchgIDvsTTSheruID = new Dictionary<long, string>();
        public static CQueue<string> UpdateOrdRespQueue = new CQueue<string>();
        public static CQueue<List<string>> OrderQueue = new CQueue<List<string>>();
        List<string> displayColumnNameList = new List<string>();
        List<string> displayHeaderList = new List<string>();
        /// <summary>
        /// Snapped scrip codes in sheet order; an entry's index plus 9 is its worksheet row, so the
        /// first snapped scrip sits on row 9.
        /// </summary>
        List<string> snappedScripCodes = new List<string>();
        public bool isnew;

        SnapXL ColumnIndex = SnapXL.Symbol;
        Application excelApp = null;
        Workbooks workbooks = null;
        Workbook workbook = null;
        Worksheet worksheet = null;
        Worksheet MACworksheet = null;
        Range range;
        Range rg;
        CommandBar commandBar = null;
        CommandBarControl cbControl = null;
        CommandBarButton cbButton = null;
        CommandBarButton CancelOrderBtn;
        CommandBarButton mdfyOrderBtn;
        Application applicationn = null;
        string[] arrColumnName = new string[] { };
        bool isFirstOnline = true;
        private bool evaluateMarketWatch = true;
        public DateTime ActualTimeSnapToExcel;
        DateTime ExchangeTime;
        _Worksheet activeWorkSheet;
        public bool isTimeExpired = false;
        /// <summary>
        /// Volatile so that when another thread sets it, the next list-change call sees it and does
        /// nothing.
        /// </summary>
        private volatile bool isSnapWatchRemoved;
        /// <summary>
        /// Held while the data sheet's cells are cleared during a column update.
        /// </summary>
        private object sync = new object();
        int LastColText = 0;
        int DataColumnsCount = 0;
        public Thread thOrder;
        public Thread thOrderResponse;
        public Thread thInsertOrder;
        public bool isActiveOrderSheet;
        /// <summary>
        /// True only while a column update runs; the finally block in CheckForColumnUpdates resets
        /// it even when the update throws.
        /// </summary>
        internal bool IsColupdating;
        Dictionary<string, Tick> dicTicks = new Dictionary<string, Tick>();
        /// <summary>
        /// Converted once at construction; Convert.ToInt32 throws if the stored id is not numeric.
        /// </summary>
        public int User_Ref_Id = Convert.ToInt32(CConnectionDetails.User_Ref_Id);
        #endregion

        /// <summary>
        /// Leaves every field at its default: no watch, no file path and no excelQueue.
        /// </summary>
        public SnapToExcelList()
        {

        }

        public SnapToExcelList(string filePath, MarketWatchControl marketWatchControl)
        {
            
            // Stays 0 when the licence parameter is empty, so any watch with at least one scrip
            // then fails the limit check below.
            int licenceScripCount = 0;
            //LicenceCheck
            string scripCount = ModuleManager.Reference.GetParam(ModuleID.MarketWatch, ModuleManager.MarketWatch.ScripCount);
            if (!string.IsNullOrEmpty(scripCount)) licenceScripCount = Convert.ToInt32(scripCount);

            // Collects the items of every watch already snapped plus this control's own items, so
            // the limit applies to all of them together.
            BindingList<Tick> source = new BindingList<Tick>();
            foreach (BindingList<Tick> t in MarketWatchControl.SnappedWatchItems.Values)
            {
                for (int i = 0; i < t.Count; i++)
                {
                    source.Add(t[i]);
                }
            }
            for (int j = 0; j < marketWatchControl.marketWatchItems.Count; j++)
            {
                source.Add(marketWatchControl.marketWatchItems[j]);
            }

            // Counts distinct ScripCode and Series pairs, so a scrip repeated across watches
            // counts once; for example A/EQ, A/EQ, B/EQ gives 2.
            int totalScripCount = source.GroupBy(x => new { x.ScripCode, x.Series }).Select(s => s.First()).ToList().Count;

            
            if (totalScripCount > licenceScripCount)
            {
                // The message box has to be shown on the control's dispatcher thread; Invoke
                // blocks until that call returns.
                if (marketWatchControl.Dispatcher.CheckAccess() != true)
                {
                    object abc = marketWatchControl.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Scrip count in WatchWindow, SnapWatch and Strategy Scrip's should be less than or equal to ", "TradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    }));
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Scrip count in WatchWindow, SnapWatch and Strategy Scrip's should be less than or equal to ", "TradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
                // Returns before any field is set, so excelQueue and marketWatchControl1 stay null
                // and marketWatchItems_ListChanged later exits at its null check.
                return;
            }
            TCfullPath = filePath; TCfileName = Path.GetFileNameWithoutExtension(filePath);
            excelQueue = new CQueue<Tick>("excelQueue");
            marketWatchControl1 = marketWatchControl;
            // Registers the live list keyed by this control, so licence checks for later snaps
            // count these items too.
            MarketWatchControl.SnappedWatchItems.Add(marketWatchControl1, marketWatchControl1.marketWatchItems);
            myWatchItems = marketWatchControl1.marketWatchItems;
        }

        public static System.Data.DataTable dt = null;

        /// <summary>
        /// Rebuilds the data sheet's headers after the grid's columns change, and does nothing
        /// until the Excel app and both worksheets exist.
        /// </summary>
        public void CheckForColumnUpdates()
        {
            try
            {               
                if (excelApp == null)  return; //检查Excel应用是否为空
                
                if (worksheet == null) return; //检查工作表是否为空
                
                if (MACworksheet == null) return;

                try
                {
                    IsColupdating = true;  //设置列正在更新的标志为true
                    
                    if (marketWatchControl1.Dispatcher.CheckAccess() != true)
                    {
                        // Off the UI thread, the whole update is handed to
                        // UpdateColumnsOnDispatcher and this call waits for it; the else branch
                        // runs only on the UI thread.
                        object obj = marketWatchControl1.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(UpdateColumnsOnDispatcher));
                    }
                    else
                    {
                        displayColumnNameList.Clear();

                        //锁定Excel工作表的访问
                        lock (sync)
                        { 
                            // Clears values and formats of every cell on the data sheet while sync
                            // is held.
                            var temp = worksheet.Cells.Clear();
                            var temp1 = worksheet.Cells.ClearContents();
                            var temp2 = worksheet.Cells.ClearFormats();
                        }


                        // One less than the grid's column count, because the Last.Symbol column is
                        // left out of the headers.
                        var l2count = marketWatchControl1.grdView.Columns.Count() - 1;
                        // "@" is Excel's Text number format, so values written afterwards are kept
                        // as text.
                        worksheet.Columns.NumberFormat = "@";
                        string[] arrColName2 = new string[l2count];
                        int colPos = 0;
                        foreach (GridColumn column in marketWatchControl1.grdView.Columns)
                        {
                            if (column.FieldName != "Last.Symbol")
                            {
                                // Headers are stored in grid column order, skipping the symbol
                                // column.
                                arrColName2[colPos++] = (string)column.HeaderCaption;
                                displayColumnNameList.Add(column.FieldName);
                            }
                        }
                        // Records the header count before TryRefreshColumns runs.
                        DataColumnsCount = l2count;
                        TryRefreshColumns();
                    }
                }
                catch(Exception ex)
                {
                    GeneralEvents.Reference.LogEvent(this, "Message : " + ex.Message);
                }
                finally
                {
                    IsColupdating = false;
                }             
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.LogEvent(this, "Message : " + ex.Message);
            }
        }
        /// <summary>
        /// Entry point for list changes. Excel Interop and grid access then run on the control's
        /// dispatcher thread, and COM or other failures are logged rather than rethrown to the
        /// caller.
        /// </summary>
        public void marketWatchItems_ListChanged(ListChangedEventArgs e, string myScripCode)
        {
            #region Exception handle
            try
            {
                if (excelApp == null || marketWatchControl1 == null) return;

                if (marketWatchControl1.Dispatcher.CheckAccess() != true)
                {
                    object abc = marketWatchControl1.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        myWatchItems_ListChanged1(e, myScripCode);
                    }));
                }
                else
                {
                    myWatchItems_ListChanged1(e, myScripCode);
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                GeneralEvents.Reference.LogEvent(this, "Unable to snap the item....Please Retry. Message : " + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogEvent(this, "Unable to snap the item....Please Retry. Message : " + ex.Message);
            }
            #endregion
        }


        /// <summary>
        /// Handles one list change by its type; expected to run on the dispatcher thread.
        /// </summary>
        internal void myWatchItems_ListChanged1(ListChangedEventArgs e, string myScripCode)
        {
            if (isSnapWatchRemoved) return;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    #region ItemAdded
                    string scripCode = marketWatchControl1.marketWatchItems[e.NewIndex].ScripCode.ToString();
                    Tick ObjTick = marketWatchControl1.marketWatchItems[e.NewIndex];
                    // Rounds LTP to two decimals through text, e.g. 123.456 becomes "123.46" and
                    // then 123.46.
                    ObjTick.LTP = (float)Convert.ToDouble(ObjTick.LTP.ToString("0.00"));

                    // A scrip code already on the sheet is ignored, so each code has exactly one
                    // row.
                    if (snappedScripCodes.Contains(scripCode)) break;

                    snappedScripCodes.Add(marketWatchControl1.marketWatchItems[e.NewIndex].ScripCode.ToString());
                    excelQueue.Enqueue(ObjTick);

                    // For a new workbook, also writes mirror formulas into the new row of
                    // MACworksheet for each data column.
                    if (isnew)
                    {
                        for (int columnIndex = 1; columnIndex <= marketWatchControl1.grdView.Columns.Count() - 1; columnIndex++)
                        {
                            object columnName = GetEndRange("A", columnIndex);
                            string columnText = columnName != null ? columnName.ToString() : null;
                            // Count already includes the new code, so the first snapped scrip
                            // lands on row 9 and the second on row 10, matching the IndexOf + 9
                            // used on delete.
                            int rowNumber = snappedScripCodes.Count + 8;
                            range = MACworksheet.get_Range(columnText + rowNumber.ToString(), Missing.Value);
                            rowNumber = snappedScripCodes.Count + 8;
                            // Each cell becomes a formula pointing at the same address on the
                            // data sheet, so this sheet mirrors the data sheet cell for cell.
                            range.Value2 = string.Concat("='", worksheet.Name, "'!", columnText, rowNumber.ToString());
                        }
                    }
                    break;
                #endregion

                case ListChangedType.ItemChanged:
                    // The exchange time is refreshed from Constants on every change and compared
                    // with ActualTimeSnapToExcel below.
                    ExchangeTime = Constants.ExchangeTime;
                    if (excelApp == null) return;

                    if (!evaluateMarketWatch) return;

                    Tick tick = marketWatchControl1.marketWatchItems[e.NewIndex];
                    tick.LTP = (float)Convert.ToDouble(tick.LTP.ToString("0.00"));

                    // With the before-market module enabled, every snapped scrip keeps updating
                    // and the time cutoff below is skipped.
                    if (SubscriptionManager.Reference.IsModuleEnabled(ModuleID.before_market_time))
                    {
                        if (!snappedScripCodes.Contains(tick.ScripCode.ToString())) break;

                        excelQueue.Enqueue(tick);
                        break;
                    }

                    // Once exchange time passes ActualTimeSnapToExcel, only the first two snapped
                    // scrip codes still reach the queue.
                    if (ExchangeTime > ActualTimeSnapToExcel)
                    {
                        if (string.Equals(snappedScripCodes[0], tick.ScripCode) || string.Equals(snappedScripCodes[1], tick.ScripCode))
                        {
                            excelQueue.Enqueue(tick);
                            break;
                        }
                        break;
                    }

                    if (!snappedScripCodes.Contains(tick.ScripCode.ToString())) break;

                    excelQueue.Enqueue(tick);
                    break;

                case ListChangedType.ItemDeleted:
                    #region ItemDelete
                    if (snappedScripCodes.Contains(myScripCode))
                    {
                        // Index 0 maps to row 9. Deleting with shift-up moves later rows up one,
                        // and removing the code shifts later indexes down one, so rows and indexes
                        // stay aligned.
                        int rowIndex = snappedScripCodes.IndexOf(myScripCode) + 9;
                        var deletedRow = ((Range)worksheet.Cells.Rows[rowIndex]).Delete(XlDirection.xlUp);
                        var deletedMacRow = ((Range)MACworksheet.Cells.Rows[rowIndex]).Delete(XlDirection.xlUp);
                        bool removed = snappedScripCodes.Remove(myScripCode);
                    }
                    break;
                #endregion

                case ListChangedType.Reset:
                    #region Reset
                    // Drops every snapped code and clears the data sheet, then rebuilds the
                    // headers from the grid's current columns.
                    snappedScripCodes.Clear();

                    var cleared = worksheet.Cells.Clear();
                    var clearedContents = worksheet.Cells.ClearContents();
                    var clearedFormats = worksheet.Cells.ClearFormats();
                    worksheet.Columns.NumberFormat = "@";

                    DataColumnsCount = marketWatchControl1.grdView.Columns.Count() - 1;
                    TryRefreshColumns();
                    break;
                #endregion

                default: break;
            }
        }

        /// <summary>
        /// Wraps RefreshColumns so COM and other failures are logged instead of reaching the
        /// column-update or list-change callers.
        /// </summary>
        private void TryRefreshColumns()
        {
            try
            {
                RefreshColumns();
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                GeneralEvents.Reference.LogEvent(this, "Unable to refresh the columns. Message : " + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogEvent(this, "Unable to refresh the columns. Message : " + ex.Message);
            }
        }
    }
}
