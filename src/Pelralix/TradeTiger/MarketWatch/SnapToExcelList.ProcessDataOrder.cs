/*
 * Runs an endless polling loop over the range A3:M3 of ew. When that row's twelfth cell reads
 * "NEW", its trimmed cell texts are queued on OrderQueue, the row is blanked and its column
 * formats are reset. In the same pass, one status string is taken from UpdateOrdRespQueue. If it
 * is "OPEN", each row of dt with that ORDSTATUS is written back across seventeen columns of the
 * sheet. Exceptions are published through GeneralEvents and the loop carries on, and a separate
 * helper reformats dash-separated day-month-year text.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using System.Data.SqlClient;
using Pelralix.TradeTiger.Ticker;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using System.Timers;
using System.Runtime.Serialization;
using Excel = Microsoft.Office.Interop.Excel;  // Excel object
#endregion

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class SnapToExcelList : IDisposable
    {
        /// <summary>
        /// The method never returns, so it must run on a thread of its own. Each pass reads the
        /// entry row, may queue it, and then handles at most one status update.
        /// </summary>
        public void ProcessDataOrder()
        {
            while (true)
            {
                try
                {
                    // This marks the pass as a critical region for the host, and it is paired with
                    // the EndCriticalRegion call at the end of the try block.
                    Thread.BeginCriticalRegion();
                    Excel.Range rgc = ew.Range["A3:M3"];

                    List<string> slTemp = new List<string>();
                    int l = Convert.ToInt32(rgc.Columns.Count);
                    // Reading Value from a multi-cell range gives a 1-based two-dimensional array.
                    // For A3:M3 that is [1..1, 1..13], so l is 13 and slTemp ends up with 13
                    // strings.
                    object[,] raw = (object[,])rgc.Value;
                    int rows = raw.GetUpperBound(0);
                    int columns = raw.GetUpperBound(1);

                    for (int i = raw.GetLowerBound(0); i <= rows; i++)
                    {
                        for (int j = raw.GetLowerBound(1); j <= columns; j++)
                        {
                            object value = raw[i, j];
                            // Null cells become empty strings, so slTemp always has one entry per
                            // column and index 11 (column L) exists.
                            slTemp.Add(value == null ? "" : value.ToString().Trim());
                        }
                    }

                    // The row is picked up only when column L reads exactly "NEW" after trimming.
                    // The comparison is case-sensitive, so "new" leaves the row untouched.
                    if ((!String.Equals(slTemp, "") && (slTemp[11].ToString() == "NEW")) || (slTemp[11].ToString() == "NEW"))
                    {
                        // The new array holds only nulls. Assigning it to rgc blanks the row so
                        // the same order is not queued again on the next pass, and slTemp is a
                        // separate list, so blanking does not change what was queued.
                        object[,] values = new Object[1, l];
                        OrderQueue.Enqueue(slTemp);
                        rgc.Value = values;
                        // The cell formats are restored: "@" (text) for most columns, "0" for
                        // column E and "0.00" for G, H and J. Column M is not reset.
                        rgc.Columns[1, Type.Missing].NumberFormat = "@";
                        rgc.Columns[2, Type.Missing].NumberFormat = "@";
                        rgc.Columns[3, Type.Missing].NumberFormat = "@";
                        rgc.Columns[4, Type.Missing].NumberFormat = "@";
                        rgc.Columns[5, Type.Missing].NumberFormat = "0";
                        rgc.Columns[6, Type.Missing].NumberFormat = "@";
                        rgc.Columns[7, Type.Missing].NumberFormat = "0.00";
                        rgc.Columns[8, Type.Missing].NumberFormat = "0.00";
                        rgc.Columns[9, Type.Missing].NumberFormat = "@";
                        rgc.Columns[10, Type.Missing].NumberFormat = "0.00";
                        rgc.Columns[11, Type.Missing].NumberFormat = "@";
                        rgc.Columns[12, Type.Missing].NumberFormat = "@";
                    }
                    // Only one status string is dequeued per pass, so a backlog drains at one
                    // entry per loop.
                    if (UpdateOrdRespQueue.Count > 0)
                    {
                        string data = UpdateOrdRespQueue.Dequeue();
                        if (!String.IsNullOrEmpty(data))
                        {
                            try
                            {
                                // The sheet row is the dt index plus two. For example, index 3 is
                                // written to row 5, from column 1 to column 17.
                                int row = 1;
                                // The same array is reused for every match, but all 17 slots are
                                // overwritten each time, so no value from an earlier row survives.
                                object[,] _values = new Object[1, 17];
                                for (int ifirstloop = 0; ifirstloop < dt.Rows.Count; ifirstloop++)
                                {
                                    if ((dt.Rows[ifirstloop]["ORDSTATUS"] != null) || (dt.Rows[ifirstloop]["ORDSTATUS"] != ""))
                                    {
                                        if (dt.Rows[ifirstloop]["ORDSTATUS"].ToString() == data)
                                        {
                                            // Rows whose status matches but is not "OPEN" are
                                            // skipped without writing.
                                            if (data == "OPEN")
                                            {
                                                row = (int)ifirstloop + 2;
                                                _values[0, 0] = (dt.Rows[ifirstloop]["PRMSTR"]);
                                                _values[0, 1] = (dt.Rows[ifirstloop]["SCRIP"]);
                                                _values[0, 2] = (dt.Rows[ifirstloop]["TRADING"]);
                                                _values[0, 3] = (dt.Rows[ifirstloop]["SERIES"]);
                                                _values[0, 4] = (dt.Rows[ifirstloop]["DPQTY"]);
                                                _values[0, 5] = (dt.Rows[ifirstloop]["TRADEVAL"]);
                                                _values[0, 6] = (dt.Rows[ifirstloop]["CHNQTY"]);
                                                _values[0, 7] = (dt.Rows[ifirstloop]["TYPE"]);
                                                _values[0, 8] = (dt.Rows[ifirstloop]["CODE"]);
                                                _values[0, 9] = (dt.Rows[ifirstloop]["QTY"]);
                                                _values[0, 10] = (dt.Rows[ifirstloop]["PREV_QTY"]);
                                                _values[0, 11] = (dt.Rows[ifirstloop]["PRICE"]);
                                                _values[0, 12] = (dt.Rows[ifirstloop]["ORDSTATUS"]);
                                                _values[0, 13] = (dt.Rows[ifirstloop]["PREV_PRICE"]);
                                                _values[0, 14] = (dt.Rows[ifirstloop]["DPQTY1"]);
                                                _values[0, 15] = (dt.Rows[ifirstloop]["REMARKS"]);
                                                _values[0, 16] = (dt.Rows[ifirstloop]["NOTIME2"]);
                                                Thread.BeginCriticalRegion();
                                                Excel.Range rg = ew.Range[Letter.getAddress(1, row), Letter.getAddress(17, row)];
                                                rg.Value = _values;
                                                Thread.EndCriticalRegion();
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception Ex)
                            {
                                // A failure while rewriting rows is reported here, and the entry
                                // row has already been handled by this point.
                                GeneralEvents.Reference.Publish(this, Ex.Message + Environment.NewLine + Ex.StackTrace);
                            }
                        }
                    }
                    Thread.EndCriticalRegion();
                }
                catch (Exception Ex)
                {
                    // Any other failure in the pass is reported, and the loop starts the next
                    // pass.
                    GeneralEvents.Reference.Publish(this, Ex.Message + Environment.NewLine + Ex.StackTrace);
                }
            }

        }

        /// <summary>
        /// The input is split on '-' into day, month and year. The day and month must each be two
        /// characters and the year four. The result has the form dd/Mon/yyyy, where Mon is the
        /// first three letters of the current culture's month name.
        /// </summary>
        public string ConvertToDateTime(string strDateTime)
        {
            try
            {
                string dateTime = "";
                bool flag = false;
                string[] strArr = strDateTime.Split('-');
                // The day must be between 1 and 31. It is not checked against the length of the
                // month.
                if (Convert.ToInt32(strArr[0]) < 32)
                {
                    if (Convert.ToInt32(strArr[0]) > 0)
                    {
                        if (Convert.ToInt32(strArr[1]) > 0 || Convert.ToInt32(strArr[1]) < 13)
                        {
                            if (strArr[0].Length == 2)
                            {
                                if (strArr[1].Length == 2)
                                {
                                    if (strArr[2].Length == 4)
                                    {
                                        dateTime = strArr[0] + "/" + CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(strArr[1])).Substring(0, 3) + "/" + strArr[2];
                                        flag = true;

                                    }
                                }
                            }
                        }
                    }
                }
                // If any check fails, flag stays false and an empty string is returned.
                if (!flag)
                {
                    dateTime = "";
                }
                return dateTime;
            }
            catch (Exception)
            {
                // Null input, fewer than three parts, non-numeric parts, or a month that
                // GetMonthName or Substring rejects all throw and end here with an empty string.
                return "";
            }
        }


    }
}
