/*
 * Builds an in-memory order table whose 17 columns line up with sheet columns A to Q, keeps it in
 * step with the Excel sheet, writes label cells for the snapshot layout, starts the order worker
 * threads, and turns string arrays from exchange confirmations and trades into order objects
 * handed to OrderDataCentral. CreateTableOfExcel must run first, because InsertOrderIntable and
 * UpdateTableofExcel use the dt and dtTemp tables it creates. The methods share the class fields
 * range, ee, ew and dt, so they are not independent of each other. Every method catches its own
 * exceptions and writes them to the log file instead of rethrowing.
 */
using System;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Excel = Microsoft.Office.Interop.Excel;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class SnapToExcelList : IDisposable
    {
        /// <summary>
        /// Only runs when isnew is set. For each grid column it stores a label built from "Snap",
        /// the name GetExcelColumnName returns and row rowIndex + 8 into rowData. For example, with
        /// rowIndex 1 and a returned name "C", the text is "SnapC9". rowData must have at least
        /// rowIndex + 1 rows and one column per grid column, otherwise that column's write fails
        /// and is only logged.
        /// </summary>
        private void ExportToExcel(int rowIndex, object[,] rowData)
        {
            if (isnew)
            {
                object _exchinst = null;
                for (int columnCount = 1; columnCount <= marketWatchControl1.grdView.Columns.Count; columnCount++)
                {
                    try
                    {
                        _exchinst = GetExcelColumnName("A", columnCount);
                        rowData[rowIndex, columnCount - 1] = "Snap" + (_exchinst != null ? _exchinst.ToString() : null) + (rowIndex + 8).ToString();
                        // On the first data row, this block writes a bold header at row rowIndex +
                        // 7 and labels down rows 2 to 6 of the first column. It runs once per grid
                        // column, so those first-column cells are rewritten on each pass with the
                        // same values.
                        if (rowIndex == 1)
                        {
                            range = ee.Range[(_exchinst != null ? _exchinst.ToString() : null) + (rowIndex + 7).ToString(), Missing.Value];
                            FormatRange(range);
                            range.Font.Bold = true;
                            range.Value2 = "Snap" + (_exchinst != null ? _exchinst.ToString() : null) + (rowIndex + 7).ToString();
                            object oo = GetExcelColumnName("A", 1);
                            range = ee.Range[(oo != null ? oo.ToString() : null) + (rowIndex + 1).ToString(), Missing.Value];
                            range.Font.Bold = true;
                            range.Value = "General";
                            oo = GetExcelColumnName("A", 1);
                            range = ee.Range[(oo != null ? oo.ToString() : null) + (rowIndex + 2).ToString(), Missing.Value];
                            FormatCell(range);
                            range.Font.Bold = true;
                            range.Value = "HH:MM:SS";
                            oo = GetExcelColumnName("A", 1);
                            range = ee.Range[(oo != null ? oo.ToString() : null) + (rowIndex + 3).ToString(), Missing.Value];
                            FormatCell(range);
                            range.Font.Bold = true;
                            range.Value = "General";
                            oo = GetExcelColumnName("A", 1);
                            range = ee.Range[(oo != null ? oo.ToString() : null) + (rowIndex + 4).ToString(), Missing.Value];
                            FormatCell(range);
                            range.Font.Bold = true;
                            range.Value = "General";
                            oo = GetExcelColumnName("A", 1);
                            range = ee.Range[(oo != null ? oo.ToString() : null) + (rowIndex + 5).ToString(), Missing.Value];
                            FormatCell(range);
                            range.Font.Bold = true;
                            range.Value = "General";
                        }
                    }
                    catch (Exception e)
                    {
                        GeneralEvents.Reference.WriteToLogFile(this, e.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Chooses a number format for one snapshot cell. Data offsets are 0-based and map to sheet
        /// row 8 + i and 1-based column j + 1, so i = 0, j = 0 targets row 8, column 1.
        /// </summary>
        private void FormatExcelFormat(int i, int j)
        {
            try
            {
                // The format step is skipped entirely when this global switch is on, leaving the
                // cell's existing format.
                if (Constants.IsSnapNumberFormatDisabled)
                    return;

                range = (Excel.Range)ee.Cells[8 + i, j + 1];
                if (rg.Cells.Value == "General" || rg.Cells.Value == "0")
                {
                    range.Cells.NumberFormat = "General";
                }
                else
                {
                    range.Cells.NumberFormat = "bold";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(this, ex.ToString());
            }
        }

        private void FormatRange(Excel.Workbook m)
        {

        }

        /// <summary>
        /// Starts up to three background workers. Each one is created only when it has never
        /// existed or has reached the Stopped state, so repeated calls while a worker is running,
        /// sleeping or waiting leave that worker alone.
        /// </summary>
        public void StartOrderThread()
        {
            if (thOrder == null || thOrder.ThreadState == ThreadState.Stopped)
            {
                thOrder = new Thread(ProcessDataOrder);
                thOrder.Name = dw.ToString() + "_ProcessDataOrder";
                // The apartment state has to be set before Start, because it cannot be changed
                // once the thread is running. STA is the apartment model used for COM calls such
                // as Excel interop.
                thOrder.SetApartmentState(ApartmentState.STA);
                // Background threads do not keep the process alive when the foreground threads
                // exit.
                thOrder.IsBackground = true;
                thOrder.Start();
            }
            if (thOrderResponse == null || thOrderResponse.ThreadState == ThreadState.Stopped)
            {
                thOrderResponse = new Thread(ResponseOrder);
                thOrderResponse.IsBackground = true;
                thOrderResponse.Start();
            }
            if (thInsertOrder == null || thInsertOrder.ThreadState == ThreadState.Stopped)
            {
                thInsertOrder = new Thread(InsertOrder);
                thInsertOrder.Name = dw.ToString() + "_ProcessDataOrder";
                thInsertOrder.SetApartmentState(ApartmentState.STA);
                thInsertOrder.IsBackground = true;
                thInsertOrder.Start();
            }
        }
        /// <summary>
        /// Replaces the contents of dtTemp with one fixed sample row. dtTemp is only created by
        /// CreateTableOfExcel, so calling this earlier leads to a null access that is caught and
        /// logged.
        /// </summary>
        public void InsertOrderIntable()
        {
            try
            {
                dtTemp.Clear();
                DataRow dr = dtTemp.NewRow();
                dr["Exch"] = "NSE";
                dr["Instrument"] = "";
                dr["Scrip"] = "Fractel Tec";
                dr["Ops"] = "BUY";
                dr["Origin"] = "";
                // This cell gets the column's own name as its text. SubProduct and DiscloseQty are
                // not set here and stay DBNull.
                dr["Quantity"] = "Quantity";
                dr["DQty"] = "";
                dr["Condition"] = "";
                dr["Product"] = "MARGIN";
                // Price is the only int column, so a numeric 0 is stored here, while SL_Price, a
                // string column, receives the text form of 0.
                dr["Price"] = 0;
                dr["SL_Price"] = 0;
                dr["Validity"] = "DAY";
                dr["RefID_ExchangeNo"] = "";
                dr["AfterHit"] = "";
                dr["TriggerTime"] = "";

                dtTemp.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(this,
                "Source :" + ex.StackTrace + " , Error : " + ex.Message);
            }
        }

        /// <summary>
        /// Recreates dt on each call, dropping any rows it had, and seeds it with one sample row.
        /// Column order matters: positions 0 to 16 match the rowData indices used by
        /// UpdateTableofExcel and sheet columns A to Q.
        /// </summary>
        public void CreateTableOfExcel()
        {
            try
            {
                dt = new DataTable();

                DataColumn dtColumn;
                dtColumn = new DataColumn("Exch", typeof(string));
                DataColumn dtColumn1;
                dtColumn1 = new DataColumn("Instrument", typeof(string));
                DataColumn dtColumn2;
                dtColumn2 = new DataColumn("Scrip", typeof(string));
                DataColumn dtColumn3;
                dtColumn3 = new DataColumn("Ops", typeof(string));
                DataColumn dtColumn4;
                dtColumn4 = new DataColumn("Origin", typeof(string));
                DataColumn dtColumn5;
                dtColumn5 = new DataColumn("Quantity", typeof(string));
                DataColumn dtColumn6;
                dtColumn6 = new DataColumn("DQty", typeof(string));
                DataColumn dtColumn7;
                dtColumn7 = new DataColumn("Condition", typeof(string));
                DataColumn dtColumn8;
                dtColumn8 = new DataColumn("Product", typeof(string));
                DataColumn dtColumn10;
                // Price is typed int, so any value assigned to it later must convert to an
                // integer, or the DataRow setter throws.
                dtColumn10 = new DataColumn("Price", typeof(int));

                DataColumn dtColumn11;
                dtColumn11 = new DataColumn("SL_Price", typeof(string));
                DataColumn dtColumn12;
                dtColumn12 = new DataColumn("Validity", typeof(string));
                DataColumn dtColumn13;
                dtColumn13 = new DataColumn("RefID_ExchangeNo", typeof(string));
                DataColumn dtColumn14;
                dtColumn14 = new DataColumn("AfterHit", typeof(string));
                DataColumn dtColumn15;
                dtColumn15 = new DataColumn("TriggerTime", typeof(string));
                DataColumn dtColumn16;
                dtColumn16 = new DataColumn("SubProduct", typeof(string));
                DataColumn dtColumn17;
                dtColumn17 = new DataColumn("DiscloseQty", typeof(string));
                dt.Columns.Add(dtColumn);
                dt.Columns.Add(dtColumn1);
                dt.Columns.Add(dtColumn2);
                dt.Columns.Add(dtColumn3);
                dt.Columns.Add(dtColumn4);
                dt.Columns.Add(dtColumn5);
                dt.Columns.Add(dtColumn6);
                dt.Columns.Add(dtColumn7);
                dt.Columns.Add(dtColumn8);
                dt.Columns.Add(dtColumn10);
                dt.Columns.Add(dtColumn11);
                dt.Columns.Add(dtColumn12);
                dt.Columns.Add(dtColumn13);
                dt.Columns.Add(dtColumn14);
                dt.Columns.Add(dtColumn15);
                dt.Columns.Add(dtColumn16);
                dt.Columns.Add(dtColumn17);
                DataRow dr = dt.NewRow();
                dr["Exch"] = "NSE";
                dr["Instrument"] = "";
                dr["Scrip"] = "Fractel Tec";
                dr["Ops"] = "BUY";
                dr["Origin"] = "";
                dr["Quantity"] = "21247";
                dr["DQty"] = "";
                dr["Condition"] = "";
                dr["Product"] = "MARGIN";
                dr["Price"] = 0;
                dr["SL_Price"] = "";
                dr["Validity"] = "DAY";
                dr["RefID_ExchangeNo"] = "";
                dr["AfterHit"] = "";
                dr["TriggerTime"] = "";
                dr["SubProduct"] = "";
                dr["DiscloseQty"] = "";

                dt.Rows.Add(dr);
                // DataTable.Copy duplicates both the schema and the rows, so later changes to
                // dtTemp do not affect dt.
                dtTemp = new DataTable();
                dtTemp = dt.Copy();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(this, "Source :" + ex.StackTrace + " , Error : " + ex.Message);
            }
        }
        /// <summary>
        /// Finds every dt row whose RefID_ExchangeNo contains ExcelSheruID as a substring, and only
        /// acts when the id is the literal "6464". For each match it writes the order fields into
        /// the table row and the same values into a 1x17 array, then pushes the array to sheet
        /// columns A to Q.
        /// </summary>
        public void UpdateTableofExcel(string ExcelSheruID, OrderFormat ObjUpdate)
        {
            try
            {
                int useRowstart = 1;
                object[,] rowData = new object[1, 17];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["RefID_ExchangeNo"] != null || dt.Rows[i]["RefID_ExchangeNo"] != "")
                    {
                        if (dt.Rows[i]["RefID_ExchangeNo"].ToString().Contains(ExcelSheruID))
                        {
                            if (ExcelSheruID == "6464")
                            {
                                // Table row i maps to sheet row i + 2, so row 0 lands on sheet row
                                // 2, for example A2:Q2.
                                useRowstart = i + 2;
                                // Each chained assignment stores the value in the DataRow first
                                // and then places that same value in rowData, so the sheet and the
                                // table receive identical data.
                                rowData[0, 0] = dt.Rows[i]["Exch"] = ObjUpdate.Exch;
                                rowData[0, 1] = dt.Rows[i]["Instrument"] = ObjUpdate.InstrumentType;
                                rowData[0, 2] = dt.Rows[i]["Scrip"] = ObjUpdate.ScripName;
                                rowData[0, 3] = dt.Rows[i]["Ops"] = ObjUpdate.Ops;
                                rowData[0, 4] = dt.Rows[i]["Origin"] = ObjUpdate.Origin;
                                rowData[0, 5] = dt.Rows[i]["Quantity"] = ObjUpdate.Qty;
                                rowData[0, 6] = dt.Rows[i]["DQty"] = ObjUpdate.DQtyORMarketORStopLoss;
                                rowData[0, 7] = dt.Rows[i]["Condition"] = ObjUpdate.DQtyORMarketORStopLoss;
                                rowData[0, 8] = dt.Rows[i]["Product"] = ObjUpdate.ProdType;
                                rowData[0, 9] = dt.Rows[i]["Price"] = ObjUpdate.Price;
                                rowData[0, 10] = dt.Rows[i]["SL_Price"] = ObjUpdate.SL_Price;
                                rowData[0, 11] = dt.Rows[i]["Validity"] = ObjUpdate.Gtd_Gtc_Eos_Date;
                                // The matched row's reference is replaced by Order_Ref_Id, so
                                // later calls search using the new value.
                                rowData[0, 12] = dt.Rows[i]["RefID_ExchangeNo"] = ObjUpdate.Order_Ref_Id;
                                rowData[0, 13] = dt.Rows[i]["AfterHit"] = ObjUpdate.AfterHitQty;
                                rowData[0, 14] = dt.Rows[i]["TriggerTime"] = ObjUpdate.DateTime;
                                int temp = ObjUpdate.scripToken;
                                rowData[0, 15] = dt.Rows[i]["SubProduct"] = Convert.ToString(temp);
                                // Ltp is divided by 100 as a double before being stored as text,
                                // for example 12345 becomes "123.45".
                                double temps = ObjUpdate.Ltp / 100d;
                                rowData[0, 16] = dt.Rows[i]["DiscloseQty"] = Convert.ToString(temps);
                                Excel.Range range = ew.Range["A" + useRowstart.ToString(), "Q" + useRowstart.ToString()];
                                // Range.Value is set through reflection with a two-dimensional
                                // array, so one COM call fills all 17 cells. A single exception
                                // anywhere ends the scan of the remaining rows.
                                object result = range.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty,
                                null, range, new object[] { rowData });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(this, ex.StackTrace + " , Error : " + ex.Message);
            }
        }

        /// <summary>
        /// Interlocked.Increment makes concurrent callers each get a distinct value: it returns the
        /// value after adding one, and at int.MaxValue it wraps to int.MinValue.
        /// </summary>
        public int GetUserRef_Id()
        {
            return Interlocked.Increment(ref User_Ref_Id);
        }

        /// <summary>
        /// Maps fixed positions of a confirmation record into an OrderResp1Leg and dispatches it.
        /// inData needs at least 33 entries, since index 32 is read. A missing or non-numeric field
        /// throws, is logged, and nothing is dispatched.
        /// </summary>
        public static void SendBBExchConfirmationExcel(string[] inData, int OrderStatus)
        {
            try
            {
                OrderResp1Leg oResp = new OrderResp1Leg();
                oResp.NewOrderReference = inData[13];
                // When OrderStatus is 3, index 14 is not parsed and ExchangeOrderNumber keeps its
                // default value.
                if (OrderStatus != 3)
                {
                    oResp.ExchangeOrderNumber = Convert.ToInt64(inData[14]);
                }
                oResp.ExchangeAckDateTime = inData[9];
                oResp.ClientOrderId = inData[16];
                oResp.PendingStatus = inData[18];
                // A field containing "OK" anywhere gives 1, and any other text gives 2. A null
                // field throws here.
                oResp.RejectReason = inData[19].Contains("OK") ? 1 : 2;
                oResp.DiscloseQty = Convert.ToInt32(inData[22]);
                oResp.AfterHitDQty = Convert.ToInt32(inData[27]);
                oResp.OrderQty = Convert.ToInt32(inData[21]);
                oResp.ScripCode = inData[32];
                oResp.ExchIdentifier = "6464";
                oResp.OrderStatus = OrderStatus;
                CObject _co = new CObject();
                _co.type = Constants.objecttype.SE_BBExch_RESP_Order;
                _co.Order = oResp;
                OrderDataCentral.DataReadyReceived(_co);
            }
            catch (Exception ex)
            {
                // The method is static and has no instance, so null is passed to the logger as the
                // source.
                GeneralEvents.Reference.WriteToLogFile(null, "Source :" + ex.StackTrace + " , Error : " + ex.Message);
            }
        }

        /// <summary>
        /// Maps fixed positions of a trade record into an OrderTrade and dispatches it. inData
        /// needs at least 29 entries, since index 28 is read.
        /// </summary>
        public static void SendBBExchTradeExcel(string[] inData)
        {
            try
            {
                OrderTrade oTrade = new OrderTrade();
                oTrade.SegmentType = 9;
                oTrade.TradeDateTime = inData[13];
                oTrade.ExchangeOrderNumber = Convert.ToInt64(inData[14]);
               
                // TransactionType follows the same "OK" rule as RejectReason in the confirmation
                // mapping: 1 when the text contains "OK", otherwise 2.
                oTrade.TransactionType = inData[19].Contains("OK") ? 1 : 2;
                oTrade.FilledQty = Convert.ToInt32(inData[28]);
                // Convert.ToInt32 accepts only integer text, so a price such as "101.5" throws
                // FormatException and the trade is logged and not dispatched.
                oTrade.AvgTradePrice = Convert.ToInt32(inData[27]);
                oTrade.DiscloseQty = Convert.ToInt32(inData[22]);
                oTrade.ScripCode = Convert.ToInt32(inData[21]);
                CObject _co = new CObject();
                _co.type = Constants.objecttype.SE_BBExch_RESP_Trade;
                _co.Trade = oTrade;
                OrderDataCentral.DataReadyReceived(_co);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLogFile(null, "Source :" + ex.StackTrace + " , Error : " + ex.Message);
            }
        }

    }
}
