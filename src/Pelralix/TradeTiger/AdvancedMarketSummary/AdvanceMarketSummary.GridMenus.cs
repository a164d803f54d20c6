/*
 * Handles the market summary grid's context menus, mouse actions and exports, over two sources:
 * basic rows, which are MarketSummaryData objects held in v and shown through
 * grdBasicView/lvBasicMktSummaryData, and advanced rows, which are DataRowView rows of the
 * DataTable t shown through grdAdvanceView. The menu handlers turn grid rows into OptionChainInfo
 * or MarketWatchItem lists and pass them to the delegate fields (az, aq, ar, at, ba), but only
 * when that field is not null. The export path copies t, lets the user pick a file, and then
 * either drives Excel through COM or writes a plain comma-separated file. After a sort finishes,
 * the basic grid's visible order is written back into v and the grid's sort is cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using System.Windows.Input;
using Pelralix.TradeTiger.Tools;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Xpf.Bars;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// Interaction logic for AdvanceMarketSummary.xaml
    /// </summary>
    public partial class AdvanceMarketSummary : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds an OptionChainInfo from the row at handle 0 of whichever grid is active and
        /// passes it to az when az is set; no call is made when the grid has no visible rows and no
        /// selection.
        /// </summary>
        private void mnuAddOptionChain_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The basic and advanced branches are separate ifs, so if both IsBasic and
                // IsAdvance are true, az is called once for each grid.
                if (IsBasic)
                {
                    if (grdBasicView.VisibleRowCount > 0 || grdBasicView.Grid.SelectedItem != null)
                    {
                        MarketSummaryData objMarketSummaryData = (MarketSummaryData)grdBasicView.Grid.GetRow(0);
                        OptionChainInfo optionchaininfo = new OptionChainInfo();
                        optionchaininfo.ExchangeName = selectedExchange;
                        // For nse_com only the text before the first comma is kept, so "X,Y" gives
                        // "X". For other exchanges ScripName stays unset. A name that is empty or
                        // only commas gives Split no entries, and the [0] index then throws into
                        // the catch below.
                        if (optionchaininfo.ExchangeName == "nse_fo")
                            optionchaininfo.ScripName = objMarketSummaryData.ScripName;
                        else if (optionchaininfo.ExchangeName == "nse_com")
                            optionchaininfo.ScripName = objMarketSummaryData.ScripName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0];

                        optionchaininfo.ScripCode = objMarketSummaryData.ScripCode;
                        // Expiry is filled only when FetchScrip returns a DerScripMaster that has
                        // an ExpiryDate; otherwise it keeps its default.
                        DerScripMaster objDerScripMaster = MarketData.FetchScrip(optionchaininfo.ExchangeName, optionchaininfo.ScripCode) as DerScripMaster;
                        if (objDerScripMaster != null)
                        {
                            if (objDerScripMaster.ExpiryDate != null)
                                optionchaininfo.Expiry = objDerScripMaster.ExpiryDate;
                        }
                        // In the basic branch Segment is the selected exchange, while the advanced
                        // branch below reads it from the row's Segment column.
                        optionchaininfo.Segment = selectedExchange;
                        if (az != null)
                            this.az(optionchaininfo);
                    }
                }
                if (IsAdvance)
                {
                    if (grdAdvanceView.VisibleRowCount > 0 || grdAdvanceView.Grid.SelectedItem != null)
                    {
                        // Advanced rows are DataRowView, so values are read by the column names
                        // Description, Token and Segment and converted with
                        // Utility.ConvertToString.
                        DataRowView drview = (DataRowView)grdAdvanceView.Grid.GetRow(0);
                        OptionChainInfo optionchaininfo = new OptionChainInfo();
                        optionchaininfo.ExchangeName = selectedExchange;
                        if (optionchaininfo.ExchangeName == "nse_fo")
                            optionchaininfo.ScripName = Utility.ConvertToString(drview["Description"]);
                        else if (optionchaininfo.ExchangeName == "nse_com")
                            optionchaininfo.ScripName = Utility.ConvertToString(drview["Description"]).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0];

                        optionchaininfo.ScripCode = Utility.ConvertToString(drview["Token"]);
                        optionchaininfo.Segment = Utility.ConvertToString(drview["Segment"]);

                        DerScripMaster objDerScripMaster = MarketData.FetchScrip(optionchaininfo.ExchangeName, optionchaininfo.ScripCode) as DerScripMaster;
                        if (objDerScripMaster != null)
                        {
                            if (objDerScripMaster.ExpiryDate != null)
                                optionchaininfo.Expiry = objDerScripMaster.ExpiryDate;
                        }

                        if (az != null)
                            this.az(optionchaininfo);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception in either branch is logged with the handler name as a prefix, and
                // az is not called for that branch.
                Logger.Logger.FileLog(GeneralEvents.Reference, this, string.Concat("mnuAddOptionChain_ItemClick : ", ex.ToString()));
            }

        }

        /// <summary>
        /// Sets mnuAddOptionChain.IsEnabled before the advanced grid's menu opens: disabled when
        /// there are no rows and no selection, otherwise decided by IsEnableOptionChainScripName
        /// for the row at handle 0.
        /// </summary>
        private void grdAdvanceView_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                if (grdAdvanceView.VisibleRowCount > 0 || grdAdvanceView.Grid.SelectedItem != null)
                {
                    MarketSummaryData objMarketSummaryData = (MarketSummaryData)grdAdvanceView.Grid.GetRow(0);
                    // If the cast or the check throws, the catch only logs the error, and the menu
                    // item keeps whatever enabled state it had before.
                    mnuAddOptionChain.IsEnabled = OptionChainInfo.IsEnableOptionChainScripName(selectedExchange, objMarketSummaryData.ScripName);
                }
                else
                    mnuAddOptionChain.IsEnabled = false;
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, string.Concat("grdAdvanceView_ContextMenuOpening : ", ex.ToString()));
            }
        }

        /// <summary>
        /// The key and right-button handlers for txtFrom and txtTo have empty bodies and take no
        /// action.
        /// </summary>
        private void txtFrom_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }


        private void txtFrom_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void txtTo_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void txtTo_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// A left click sends the exchange and the ScripCode of row 0 to au and then runs
        /// grdView_MouseUp. A right click clears the sort and focuses the row under the pointer
        /// before the menu appears.
        /// </summary>
        private void grdBasicView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (grdBasicView.VisibleRowCount < 0)
                    return;
                if (e.ChangedButton == MouseButton.Left)
                {
                    MarketSummaryData objMarketSummaryData = (MarketSummaryData)grdBasicView.Grid.GetRow(0);
                    au.Invoke(this, selectedExchange, objMarketSummaryData.ScripCode);

                    bool result = grdView_MouseUp(lvBasicMktSummaryData);


                }
                else if (e.ChangedButton == MouseButton.Right)
                {
                    // Resets the Sorting
                    grdBasicView.ClearSorting(0);

                    //Finds the Row Index to Select 
                    int rowIndex = grdBasicView.GetRowHandleByMouseEventArgs(e);
                    // GetRowHandleByMouseEventArgs gives a negative handle when the pointer is not
                    // over a data row, so focusing and menu state are then left unchanged.
                    if (rowIndex >= 0)
                    {
                        //Finds the row and select the same row
                        grdBasicView.FocusedRowHandle = rowIndex;
                        grdBasicView.MakeRowVisible(rowIndex);

                        //*******************************************************************
                        //***** Disable AddToMarketWatch if user had not logged into apps   *
                        //*******************************************************************
                        if (Globals.TS == Constants.TradeStatus.NotLoggedIn || Globals.TS == Constants.TradeStatus.MarketWatchView)
                            mnuBasicAddScrip.IsEnabled = false;
                        else
                        {
                            // Once logged in, the add-scrip item's enabled state comes from
                            // IsInValidScripMaster for the exchange and the ScripCode of row 0.
                            MarketSummaryData objMarketSummaryData = (MarketSummaryData)grdBasicView.Grid.GetRow(0);
                            mnuBasicAddScrip.IsEnabled = IsInValidScripMaster(selectedExchange, objMarketSummaryData.ScripCode);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions from either button branch are logged without a method prefix, unlike
                // the handlers above.
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }
        #region Utility Methods



        /// <summary>
        /// Collects MarketWatchItems from one of the two sources and sends them to the delegate
        /// chosen by args. With add true it takes every item of the source; with add false it takes
        /// only the grid's visible rows.
        /// </summary>
        private void AddSelectedScrip(bool add, String args)
        {
            List<MarketWatchItem> watchItems = new List<MarketWatchItem>();
            // The run conditions "Nse Mcom", "Nse Curr", "Mcx Index" and "Mcx Com" use the basic
            // MarketSummaryData source; any other condition uses the DataTable t and the advanced
            // grid.
            if (((ConditionItem)cmbRunCondition.SelectedItem).Name == "Nse Mcom" || ((ConditionItem)cmbRunCondition.SelectedItem).Name == "Nse Curr" || ((ConditionItem)cmbRunCondition.SelectedItem).Name == "Mcx Index" || ((ConditionItem)cmbRunCondition.SelectedItem).Name == "Mcx Com")
            {

                if (add)
                {
                    // The loop bound is v.Count, but each row is read through
                    // lvBasicMktSummaryData.GetRow(i). Each row has its own try, so a failing row
                    // is logged and skipped while the loop goes on.
                    for (int i = 0; i < v.Count; i++)
                    {
                        try
                        {
                            MarketWatchItem item = new MarketWatchItem();
                            MarketSummaryData objMarketSummaryData = ((MarketSummaryData)lvBasicMktSummaryData.GetRow(i));

                            item.Exchange = Globals.GetExchange(selectedExchange);
                            item.ExchangeSegment = selectedExchange;
                            item.Description = objMarketSummaryData.ScripName;
                            item.ScripCode = objMarketSummaryData.ScripCode;
                            watchItems.Add(item);
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.ToString());
                            continue;
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Here a single try wraps the whole loop, so the first failing row ends
                        // collection; items already added are still sent.
                        for (int i = 0; i < grdBasicView.Grid.VisibleRowCount; i++)
                        {
                            MarketSummaryData objMarketSummaryData = (MarketSummaryData)grdBasicView.Grid.GetRow(i);

                            MarketWatchItem item = new MarketWatchItem();
                            item.Exchange = Globals.GetExchange(selectedExchange);
                            item.ExchangeSegment = selectedExchange;
                            item.Description = objMarketSummaryData.ScripName;
                            item.ScripCode = objMarketSummaryData.ScripCode;
                            watchItems.Add(item);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.ToString());
                    }
                }

            }
            else
            {
                if (add)
                {
                    // Iterates every row of t, taking no account of the grid's filtering, and
                    // reads the Description and Token columns.
                    foreach (DataRow row in t.Rows)
                    {
                        try
                        {
                            MarketWatchItem item = new MarketWatchItem();
                            item.Exchange = Globals.GetExchange(selectedExchange);
                            item.ExchangeSegment = selectedExchange;
                            item.Description = Utility.ConvertToString(row["Description"]);
                            item.ScripCode = Utility.ConvertToString(row["Token"]);
                            watchItems.Add(item);
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.ToString());
                            continue;
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Reads only the advanced grid's visible rows, in display order, under a
                        // single try like the basic visible-rows branch.
                        for (int i = 0; i < grdAdvanceView.Grid.VisibleRowCount; i++)
                        {
                            DataRowView row = (DataRowView)grdAdvanceView.Grid.GetRow(i);
                            MarketWatchItem item = new MarketWatchItem();
                            item.Exchange = Globals.GetExchange(selectedExchange);
                            item.ExchangeSegment = selectedExchange;
                            item.Description = Utility.ConvertToString(row["Description"]);
                            item.ScripCode = Utility.ConvertToString(row["Token"]);
                            watchItems.Add(item);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.ToString());
                    }
                }
            }

            // Nothing is sent when no items were collected. If args matches none of the four
            // constants, the list is built but not passed on.
            if (watchItems.Count > 0)
            {
                if (args == Constants.MarketWatchOptionChain)
                {
                    if (aq != null)
                        aq("MarketWatch", watchItems);
                }
                else if (args == Constants.MarketWatchAdvMarketSummary)
                {
                    if (ar != null)
                        ar("MarketWatch", watchItems);
                }
                else if (args == Constants.AddToNewScanner)
                {
                    // The new scanner's name is "Scan_" followed by the current local date-time in
                    // its default string form.
                    if (at != null)
                        at(string.Concat("Scan_", DateTime.Now.ToString()), watchItems);
                }
                else if (args == Constants.HeatMap)
                {
                    // The heat map title joins the exchange combo text and the run condition text
                    // with " - ", for example "<exchange> - Mcx Com".
                    if (ba != null)
                        ba(string.Concat(cmbExchange.Text, " - ", cmbRunCondition.Text), watchItems);
                }
            }
        }
        #endregion


        /// <summary>
        /// The plain "Add" items pass false (visible rows) and the "AddAll" items pass true (whole
        /// source). The target is the option chain or the advanced market summary constant, as the
        /// handler names show, for both the basic and the advanced menus.
        /// </summary>
        private void mnuAddScrip_Click(object sender, RoutedEventArgs e)
        {
            AddSelectedScrip(false, Constants.MarketWatchOptionChain);
        }

        private void mnuAddAllScrip_Click(object sender, RoutedEventArgs e)
        {
            AddSelectedScrip(true, Constants.MarketWatchOptionChain);
        }

        private void mnuAddScripAdvance_Click(object sender, RoutedEventArgs e)
        {
            AddSelectedScrip(false, Constants.MarketWatchAdvMarketSummary);
        }

        private void mnuAddAllScripAdvance_Click(object sender, RoutedEventArgs e)
        {
            AddSelectedScrip(true, Constants.MarketWatchAdvMarketSummary);
        }

        private void mnuBasicAddScrip_Click(object sender, RoutedEventArgs e)
        {
            AddSelectedScrip(false, Constants.MarketWatchOptionChain);
        }

        private void mnuBasicAddAllScrip_Click(object sender, RoutedEventArgs e)
        {
            AddSelectedScrip(true, Constants.MarketWatchOptionChain);
        }

        private void mnuBasicAddScripAdvance_Click(object sender, RoutedEventArgs e)
        {
            AddSelectedScrip(false, Constants.MarketWatchAdvMarketSummary);
        }

        private void mnuBasicAddAllScripAdvance_Click(object sender, RoutedEventArgs e)
        {
            AddSelectedScrip(true, Constants.MarketWatchAdvMarketSummary);
        }

        /// <summary>
        /// Exports the current data: it makes sure the export folder exists, proposes a file name,
        /// and passes a copy of t to ExportToExcelXML.
        /// </summary>
        private void mnuExportToExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The folder is created first because the dialog's initial directory and default
                // file name both point into it.
                DirectoryInfo di = new DirectoryInfo(FoldersPath.Reference.ExportPath);
                if (!di.Exists)
                {
                    di.Create();
                }
                SaveFileDialog saveFileDlg = new SaveFileDialog();
                saveFileDlg.Filter = "Excel File (XML)|*.xml";
                saveFileDlg.InitialDirectory = FoldersPath.Reference.ExportPath;
                DataTable mData = new DataTable();
                // The default name is ExportPath + condition text + "_MarketSummary_" + exchange
                // time as HHmmss; for "Mcx Com" at 09:15:30 the name ends in "Mcx
                // Com_MarketSummary_091530".
                saveFileDlg.FileName = string.Concat(FoldersPath.Reference.ExportPath, cmbRunCondition.Text, "_MarketSummary_", Constants.ExchangeTime.ToString("HHmmss"));
                // DataTable.Copy gives an independent table, so the column removals in
                // ExportToExcelXML do not change t or the advanced grid.
                mData = t.Copy();
                saveFileDlg.Title = "Save the Export As";
                if (saveFileDlg.ShowDialog() == DialogResult.OK)
                {
                    // A chosen name containing ".csv" after its first character goes to the
                    // plain-text writer (false). Any other name goes to Excel automation (true).
                    if (saveFileDlg.FileName.IndexOf(".csv") > 0)
                    {
                        ExportToExcelXML(mData, false, saveFileDlg.FileName);
                    }
                    else
                    {
                        ExportToExcelXML(mData, true, saveFileDlg.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// Prepares mdt and then writes it either through Excel, saving as an XML spreadsheet, or
        /// as comma-separated text, depending on blnOpen.
        /// </summary>
        private void ExportToExcelXML(DataTable mdt, bool blnOpen, string filename)
        {
            // A table with no columns means the basic source is in use, so columns are built from
            // every public property of MarketSummaryData and filled from each item in v by
            // reflection.
            if (mdt.Columns.Count == 0)
            {
                PropertyInfo[] items = typeof(MarketSummaryData).GetProperties();
                for (int i = 0; i < items.Length; i++)
                {

                    PropertyInfo item = items[i];
                    mdt.Columns.Add(item.Name, item.PropertyType);
                }
                using (IEnumerator<MarketSummaryData> enumerator = v.GetEnumerator())
                {
                    MarketSummaryData mrow;
                    DataRow drow;
                    while (enumerator.MoveNext())
                    {
                        mrow = enumerator.Current;
                        drow = mdt.NewRow();
                        items = typeof(MarketSummaryData).GetProperties();
                        for (int i = 0; i < items.Length; i++)
                        {
                            PropertyInfo item = items[i];
                            drow[item.Name] = item.GetValue(mrow, null);
                        }
                        mdt.Rows.Add(drow);
                    }
                }
                // ExpiryDate and Token are dropped when present, so they never appear in an export
                // built from v.
                if (mdt.Columns.Contains("ExpiryDate"))
                    mdt.Columns.Remove("ExpiryDate");
                if (mdt.Columns.Contains("Token"))
                    mdt.Columns.Remove("Token");
            }
            else
            {
                // A table copied from t loses only Token and keeps all its other columns.
                if (mdt.Columns.Contains("Token"))
                    mdt.Columns.Remove("Token");
            }
            if (blnOpen)
            {
                Microsoft.Office.Interop.Excel.Application excelApp;
                try
                {
                    // Creating the Excel COM application fails when Excel is not installed; the
                    // user is then shown a message and no file is written.
                    excelApp = new Microsoft.Office.Interop.Excel.Application();
                }
                catch (Exception)
                {
                    var result = CustomMessageBox.CustomMessageBox.Show("Excel Application is not installed in your PC.", "Pelralix TradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                try
                {
                    // A new workbook is created with one worksheet added, and all writes go to
                    // that worksheet.
                    Microsoft.Office.Interop.Excel.Workbook excelWorkBook = excelApp.Workbooks.Add(1);
                    Microsoft.Office.Interop.Excel.Worksheet excelWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)excelWorkBook.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, 1, System.Reflection.Missing.Value);
                    string[] headerText = new string[mdt.Columns.Count];
                    for (int i = 0; i < mdt.Columns.Count; i++)
                    {
                        headerText[i] = mdt.Columns[i].ColumnName;
                    }
                    // endColumn is the letter of the last data column; for example, 28 columns
                    // give "AB", so the header fills A1:AB1 from the string array.
                    string endColumn = GetEndRange("A", mdt.Columns.Count);
                    Microsoft.Office.Interop.Excel.Range headerRange = excelWorksheet.get_Range("A1", string.Concat(endColumn, 1.ToString()));
                    headerRange.Value = headerText;
                    format(headerRange);
                    object[] objectRow = new Object[mdt.Columns.Count];
                    // j is the sheet row and starts at 2, directly below the header. objectRow is
                    // reused for every row because each pass overwrites all of its slots.
                    int j = 2, k = 0;
                    foreach (DataRow dr in mdt.Rows)
                    {
                        k = 0;
                        foreach (DataColumn dc in mdt.Columns)
                        {
                            objectRow[k] = dr[dc.ColumnName];
                            k++;
                        }
                        // Each DataRow is written in one range assignment across columns A to
                        // endColumn of row j.
                        excelWorksheet.get_Range("A" + j.ToString(), endColumn + j.ToString()).Value = objectRow;
                        j++;
                    }
                    object misValue = System.Reflection.Missing.Value;
                    // AutoFit runs after all rows are written, so column widths take the data into
                    // account as well as the headers.
                    excelWorksheet.get_Range("A1", endColumn + "1").EntireColumn.AutoFit();
                    // k walks the column numbers, which GetEndRange turns into column letters.
                    k = 1;
                    foreach (DataColumn dc in mdt.Columns)
                    {
                        if (dc.DataType.Equals(typeof(float)) || dc.DataType.Equals(typeof(double)))
                        {
                            // Float and double columns get a two-decimal, thousands-separated
                            // format from row 2 to Rows.Count + 1; with 3 rows that is rows 2 to 4
                            // of that column's letter.
                            excelWorksheet.get_Range(GetEndRange("A", k) + "2", GetEndRange("A", k) + (mdt.Rows.Count + 1).ToString()).NumberFormat = "#,##0.00";
                        }
                        k++;
                    }
                    // The workbook is saved in the xlXMLSpreadsheet format to the chosen path,
                    // whatever extension that path has.
                    excelWorkBook.SaveAs(filename, Microsoft.Office.Interop.Excel.XlFileFormat.xlXMLSpreadsheet, misValue, misValue, false, false, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, misValue, misValue, misValue, misValue, misValue);

                }
                catch (Exception ex)
                {
                    Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.ToString());
                }
                finally
                {
                    // Quit runs whether or not writing succeeded, so Excel is closed on both
                    // success and failure.
                    if (excelApp != null)
                        excelApp.Quit();
                }
            }
            else
            {

                // The file is overwritten (append false). The header line is each column's string
                // form, with commas between the columns.
                StreamWriter streamWriter = new StreamWriter(filename, false);
                int iColCount = mdt.Columns.Count;
                for (int i = 0; i < iColCount; i++)
                {
                    streamWriter.Write(mdt.Columns[i]);
                    if (i < iColCount - 1)
                    {
                        streamWriter.Write(",");
                    }
                }
                streamWriter.Write(streamWriter.NewLine);
                foreach (DataRow dr in mdt.Rows)
                {
                    for (int i = 0; i < iColCount; i++)
                    {
                        // DBNull cells are written as empty fields. Other values are written as
                        // converted text, with no quoting around them.
                        if (!Convert.IsDBNull(dr[i]))
                        {
                            streamWriter.Write(Utility.ConvertToString(dr[i]));
                        }
                        if (i < iColCount - 1)
                        {
                            streamWriter.Write(",");
                        }
                    }
                    streamWriter.Write(streamWriter.NewLine);
                }
                streamWriter.Close();
            }
        }

        //put the start range and index of matrixdata and u will get the end range
        public string GetEndRange(string startColumn, int colIndex)
        {
            try
            {

                // Turns a start column and a 1-based offset into a column letter: the letters are
                // read as a base-26 number and shifted by colIndex - 1, then turned back into
                // letters.
                char[] c = startColumn.ToCharArray();
                int sum = 0;
                // Subtracting 64 maps 'A' to 1, so "A" gives 1, and "AB" gives 1*26 + 2 = 28. Only
                // the first two characters are read.
                sum = c[0] - 64;
                if (c.Length > 1)
                {
                    sum = (sum * 26) + (c[1] - 64);
                }
                colIndex = colIndex - 1 + sum;
                // Results above 256 or below 1 return an empty string rather than a letter.
                if (colIndex > 256 || colIndex < 1)
                {
                    return String.Empty;
                }
                string strColumn = string.Empty;
                // A remainder of 0 stands for 'Z'. For example, 26 gives remainder 26, so "Z" with
                // no prefix; 28 gives 2 ('B') with prefix (26/26) = 'A', so "AB"; 256 gives 'V'
                // with prefix 9 ('I'), so "IV".
                int iRemainder = colIndex % 26;
                if (iRemainder == 0)
                {
                    iRemainder = 26;
                }
                strColumn += (char)(iRemainder + 64);
                if (colIndex - iRemainder > 0)
                {
                    // At most two letters are produced, and the cap of 256 keeps the prefix
                    // quotient at 9 or below.
                    strColumn = ((char)(((colIndex - iRemainder) / 26) + 64)) + strColumn;
                }
                return strColumn;
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.ToString());
                // Returns null on an exception, which is different from the empty string returned
                // for an index out of range.
                return null;
            }


        }
        /// <summary>
        /// Styles the header range with fixed font and fill colours and bold text.
        /// </summary>
        private static void format(Microsoft.Office.Interop.Excel.Range range)
        {
            range.Font.Color = 0x800080;
            range.Interior.Color = 0x1E90FF;
            range.Font.Bold = true;
        }

        //Release Function
        public void Release(object releaseObject)
        {
            // ReleaseComObject returns the remaining reference count, so the loop keeps calling it
            // until that count reaches zero. A non-COM argument throws, and the exception is
            // logged.
            try
            {
                while (System.Runtime.InteropServices.Marshal.ReleaseComObject(releaseObject) > 0) ;
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.ToString());
            }
            finally { releaseObject = null; }
        }

        /// <summary>
        /// sortInfo keeps the last sort; sorting the same column again while it is ascending turns it
        /// descending, so repeated clicks toggle the order.
        /// </summary>
        private void lvBasicMktSummaryData_StartSorting(object sender, RoutedEventArgs e)
        {
            // Reads the first sort entry. sortInfo must already be set, because its FieldName is
            // read before it is first assigned here.
            GridSortInfo items = lvBasicMktSummaryData.SortInfo[0];
            if (sortInfo.FieldName == items.FieldName)
            {
                if (sortInfo.SortOrder == System.ComponentModel.ListSortDirection.Ascending)
                {
                    items.SortOrder = System.ComponentModel.ListSortDirection.Descending;
                }
            }
            sortInfo = items;
        }

        private void lvBasicMktSummaryData_EndSorting(object sender, RoutedEventArgs e)
        {
            // Writes the grid's sorted order back into v, so the order stays after the grid's own
            // sort is removed. BeginDataUpdate and EndDataUpdate group the changes into one
            // refresh.
            lvBasicMktSummaryData.BeginDataUpdate();
            BindingList<MarketSummaryData> _MarketWatchResultData = new BindingList<MarketSummaryData>();
            // The sorted rows are copied out first because clearing v would empty the grid before
            // they could be read.
            for (int rowHandle = 0; rowHandle < lvBasicMktSummaryData.VisibleRowCount; rowHandle++)
            {
                MarketSummaryData sortedRow = lvBasicMktSummaryData.GetRow(rowHandle) as MarketSummaryData;
                _MarketWatchResultData.Add(sortedRow);
            }

            v.Clear();

            foreach (MarketSummaryData data in _MarketWatchResultData)
                v.Add(data);

            // Clearing SortInfo leaves the grid showing v in its stored order, which is now the
            // sorted order.
            lvBasicMktSummaryData.SortInfo.Clear();

            // Focus moves to the first row only when there is at least one row.
            if (lvBasicMktSummaryData.VisibleRowCount > 0)
                grdBasicView.FocusedRowHandle = 0;

            lvBasicMktSummaryData.EndDataUpdate();
        }
        private void grdBasicView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A double-click with any button other than the right one sends the exchange and
                // the ScripCode of row 0 to av.
                if (grdBasicView.VisibleRowCount >= 0 && e.ChangedButton != MouseButton.Right)
                {
                    DependencyObject dep = e.OriginalSource as DependencyObject;
                    // av is called only when IsGridDataFilter accepts the row element found under
                    // the click's original source.
                    if (IsGridDataFilter(grdBasicView.GetRowElementByMouseEventArgs(dep)))
                    {
                        MarketSummaryData objMarketSummaryData = (MarketSummaryData)grdBasicView.Grid.GetRow(0);
                        av.Invoke(this, selectedExchange, objMarketSummaryData.ScripCode);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }
    }
}
