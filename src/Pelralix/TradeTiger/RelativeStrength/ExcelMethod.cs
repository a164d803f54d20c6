/*
 * Fills an Excel trading journal through COM interop. CreateorOpenTemplate starts Excel, opens the
 * workbook at the given path or creates and saves a new one there, and keeps its first worksheet.
 * SetValue needs that worksheet: it writes two capital figures and then writes the session rows in
 * blocks of up to 25. Errors are not thrown to callers. Each method catches them and raises the
 * ErrorMessage event with the exception text. Release and Quit free the COM objects when the work
 * is done.
 */
using System;
using System.IO;
using Pelralix.TradeTiger.Global;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections.Generic;


namespace Pelralix.TradeTiger.RelativeStrength
{
    public class TradingJournalReport
    {

        #region Members
        private string MoFilePath = string.Empty;
        /// <summary>
        /// These COM references are set by CreateorOpenTemplate and read by SetValue and Quit.
        /// </summary>
        private Excel.Application xlApp;
        private Excel.Workbooks xlWorkbooks;
        private Excel.Workbook xlWorkbook;
        private Excel.Worksheet xlWorksheet;
        /// <summary>
        /// Missing.Value is passed for every optional COM argument so that Excel uses its own
        /// default.
        /// </summary>
        private object misvalue = System.Reflection.Missing.Value;

        /// <summary>
        /// ConvertToTime tries these patterns in turn. The "hh ... tt" patterns read 12-hour times
        /// with AM/PM, and the "HH" patterns read 24-hour times.
        /// </summary>
        public string[] DateFormats = {
                                      "dd/MM/yyyy hh:mm tt", "dd/M/yyyy hh:mm tt", "dd/MM/yy hh:mm tt",
                                      "dd/M/yy hh:mm tt", "dd/MM/yyyy hh:mm tt",
                                      "dd/MM/yyyy hh:mm tt", "dd/MM/yyyy hh:mm tt", "dd/MM/yyyy hh:mm", 
                                      "d/MM/yyyy hh:mm", "d/M/yyyy hh:mm", "dd/M/yy hh:mm", "d/MM/yyyy hh:mm", 
                                      "d/MM/yyyy HH:mm", "d/M/yyyy HH:mm", "d/M/yy HH:mm", "d/MM/yyyy HH:mm",
                                     "d/MM/yyyy HH:mm:ss", "d/M/yyyy HH:mm:ss", "d/M/yy HH:mm:ss", "d/MM/yyyy HH:mm:ss",
                                     "d/MM/yyyy HH:mm", "d/M/yyyy HH:mm", "d/M/yy HH:mm", "d/MM/yyyy HH:mm",                                     

                                      };
        #endregion

        #region Public Methods

        /// <summary>
        /// Create or open excel.
        /// </summary>
        /// <param name="MWFilePath">The excel file path .</param>
        /// <returns>
        /// true  if file is successfully created or opened.
        /// </returns>
        public bool CreateorOpenTemplate(string MWFilePath)
        {
            try
            {
                // The old worksheet is cleared first, so a failed call leaves no stale sheet for
                // SetValue.
                this.xlWorksheet = null;
                try
                {
                    // Creating the Application starts an Excel process. If Excel cannot be
                    // started, the call returns false.
                    this.xlApp = new Excel.Application();
                    // Alerts are turned off so that prompts, such as the one for overwriting on
                    // SaveAs, do not block the automation.
                    this.xlApp.DisplayAlerts = false;
                }
                catch (Exception Ex)
                {
                    this.OnErrorMessage(Ex.ToString());
                    return false;
                }
                if (!File.Exists(MWFilePath))
                {
                    // A missing file is created at once in the xlWorkbookNormal format.
                    // xlWorkbooks is assigned only in the other branch, when an existing file is
                    // opened.
                    this.xlWorkbook = this.xlApp.Workbooks.Add(1);
                    this.xlWorkbook.SaveAs(MWFilePath, Excel.XlFileFormat.xlWorkbookNormal, this.misvalue, this.misvalue, this.misvalue, this.misvalue, Excel.XlSaveAsAccessMode.xlNoChange, this.misvalue, this.misvalue, this.misvalue, this.misvalue, Type.Missing);
                }
                else
                {
                    this.xlWorkbooks = this.xlApp.Workbooks;
                    this.xlWorkbook = this.xlWorkbooks.Open(MWFilePath, this.misvalue, this.misvalue, this.misvalue, this.misvalue, this.misvalue, this.misvalue, this.misvalue, this.misvalue, this.misvalue, this.misvalue, this.misvalue, this.misvalue, Type.Missing, Type.Missing);
                }
                if (this.xlWorkbook.Worksheets.Count < 1)
                {
                    this.xlWorkbook.Worksheets.Add(this.misvalue, this.misvalue, 1, this.misvalue);
                }
                // Worksheet indexes in COM start at 1, so this is the first sheet.
                this.xlWorksheet = (Excel.Worksheet)this.xlWorkbook.Worksheets.get_Item(1);
                return true;
            }
            catch (Exception Ex)
            {
                this.OnErrorMessage(Ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Release the workbook after completing operation on it.
        /// </summary>
        /// <param name="releaseObject">The release object.</param>
        public void Release(object releaseObject)
        {
            try
            {
                // ReleaseComObject returns the remaining reference count, so the loop repeats
                // until the runtime wrapper holds no more references.
                int Count; do { Count = Marshal.ReleaseComObject(releaseObject); } while (Count > 0); return;
            }
            catch (Exception Ex)
            {

                this.OnErrorMessage(Ex.ToString());
            }
            finally
            {
                // This clears only the local parameter. The caller's field keeps its reference.
                releaseObject = null;
            }
        }

        #endregion

        #region Private Methods
        private void Quit(Excel.Workbook xlWorkBook, ref bool closeall)
        {
            try
            {
                // Only the file name of the workbook is compared with MoFilePath, not its full
                // path.
                if (string.Compare(this.MoFilePath, Path.GetFileName(xlWorkBook.FullName)) == 0)
                {

                    // Excel is quit only when at most one workbook is open, so other open
                    // workbooks keep the process running.
                    if (this.xlWorkbooks.Count <= 1)
                    {
                        this.xlApp.Quit();

                    }
                    this.Release(this.xlWorkbooks);
                    this.Release(this.xlApp);
                    this.xlApp = null;
                    // The forced collection and the wait let the finalizers of the released
                    // wrappers run, which frees Excel's COM references promptly.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception Ex)
            {
                this.OnErrorMessage(Ex.ToString());

            }

        }

        private void OnErrorMessage(string message)
        {
            // With no subscriber the message is dropped.
            if (this.ErrorMessage != null)
            {
                this.ErrorMessage(this, new ErrorLog(message));
            }
        }
        #endregion

        public event EventHandler<ErrorLog> ErrorMessage;

        public void SetValue(double initialStartingCapital, double currentAccountCapital, List<SessionData> lstSessionData)
        {
            try
            {
                // The starting capital goes in B4 and the current capital in E4.
                this.xlWorksheet.Cells[4, 2].Value = initialStartingCapital;
                this.xlWorksheet.Cells[4, 5].Value = currentAccountCapital;
                // The first block of rows starts at sheet row 14.
                int incr = 14;
                int start = 0;
                int count = lstSessionData.Count;
                // The buffer holds 25 rows and 17 columns, which matches the span A to Q.
                object[,] valueArray = new object[25, 17];
                lstSessionData.ForEach(row =>
                {
                    if (start < 25)
                    {
                        AddValue(start, valueArray, row);
                        start++;

                        // The last row of the list flushes the partial block. With 10 rows,
                        // A14:Q23 is written.
                        if (count == start)
                        {
                            int end = incr + (start - 1);
                            this.xlWorksheet.Range["A" + incr, "Q" + end].Value = valueArray;
                        }
                    }
                    else
                    {
                        // A 26th row flushes the full block A14:Q38, and the next block starts at
                        // row 46, which leaves 7 empty rows between blocks. count is reduced by
                        // the rows already written, so the final partial block is still found.
                        int end = incr + (start - 1);
                        this.xlWorksheet.Range["A" + incr, "Q" + end].Value = valueArray;
                        valueArray = new object[25, 17];
                        incr = end + 8;
                        count = count - start;
                        start = 0;
                        AddValue(start, valueArray, row);
                        start++;

                        if (count == start)
                        {
                            end = incr + (start - 1);
                            this.xlWorksheet.Range["A" + incr, "Q" + end].Value = valueArray;
                        }
                    }
                    
                });
            }
            catch (Exception Ex)
            {
                this.OnErrorMessage(Ex.ToString());

            }
        }

        /// <summary>
        /// Fills buffer row i. Columns 0 to 2 and 4 to 5 always get values. A row with both a sell
        /// and a buy quantity is marked "S" and fills columns 9 to 12. A row with no sell quantity
        /// is marked "B" and fills columns 13 to 16. A row with a sell quantity but no buy quantity
        /// leaves columns 3 and 9 to 16 empty.
        /// </summary>
        private void AddValue(int i, object[,] valueArray, SessionData row)
        {
            valueArray[i, 0] = row.CWCompEx;
            valueArray[i, 1] = row.Broker;
            valueArray[i, 2] = this.ConvertToTime(row.BuyDate.ToString()).ToString("MM/dd/yyyy");
            valueArray[i, 4] = row.ScripName;
            valueArray[i, 5] = this.ConvertToTime(row.BuyDate.ToString()).ToString("HH:mm");

            if (row.SellQuantity != 0)
            {
                if (row.BuyQuantity != 0)
                {
                    valueArray[i, 3] = "S";
                    valueArray[i, 9] = row.BuyQuantity;
                    valueArray[i, 10] = row.BuyRate;
                    valueArray[i, 11] = this.ConvertToTime(row.SellDate.ToString()).ToString("MM/dd/yyyy");
                    valueArray[i, 12] = this.ConvertToTime(row.SellDate.ToString()).ToString("HH:mm");

                }
            }
            else
            {
                valueArray[i, 3] = "B";
                valueArray[i, 13] = row.BuyQuantity;
                valueArray[i, 14] = row.BuyRate;
                // The "B" branch also takes its date and time from SellDate.
                valueArray[i, 15] = this.ConvertToTime(row.SellDate.ToString()).ToString("MM/dd/yyyy");
                valueArray[i, 16] = this.ConvertToTime(row.SellDate.ToString()).ToString("HH:mm");
            }
        }

        public DateTime ConvertToTime(string date)
        {
            try
            {
                DateTime result = new DateTime();

                try
                {
                    // The null provider means the current culture is used. Text that fits none of
                    // the patterns becomes DateTime's default value, 01/01/0001 00:00.
                    if (!(DateTime.TryParseExact(date, DateFormats, null, System.Globalization.DateTimeStyles.None, out result)))
                    {
                        result = new DateTime();
                    }

                    return result;
                }

                catch (Exception Ex)
                {
                    this.OnErrorMessage(Ex.ToString());
                }

                return result;
            }
            catch (ArgumentException Ex)
            {
                this.OnErrorMessage(Ex.ToString());
            }
            catch (Exception Ex)
            {
                this.OnErrorMessage(Ex.ToString());
            }

            return new DateTime();
        }



    }

    /// <summary>
    /// Carries the exception text that TradingJournalReport passes to ErrorMessage subscribers.
    /// </summary>
    public class ErrorLog : EventArgs
    {
        private string _ErrorMessage;
        public ErrorLog(string errorMessage)
        {
            this._ErrorMessage = errorMessage;
        }
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

    }
}
