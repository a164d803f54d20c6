/*
 * Exports the view's result rows to a file, either through Excel automation or as comma-separated
 * text, and handles the grid, menu, text-box, checkbox and popup events of the DOCF view. For
 * export, an empty DataTable is first filled from the ResultSet properties by reflection, and
 * GetEndRange turns column counts into Excel column letters for the header, data and number-format
 * ranges. The market segment checkboxes keep a tree of parent and child items in step:
 * checkMKSChildSelection pushes a parent's state down and works out the parent's three-state check
 * from its children, and SetSelectedMKSegment writes the checked names into the report conditions
 * as a comma list. Grid mouse events store the clicked row, and the left click also passes its
 * exchange and scrip to fn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using Microsoft.CSharp.RuntimeBinder;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Reflection;
using DevExpress.Xpf.Grid.LookUp;
using DevExpress.Xpf.Bars;
using Application = System.Windows.Application;
using FontFamily = System.Windows.Media.FontFamily;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using Point = System.Windows.Point;
using Excel = Microsoft.Office.Interop.Excel;
using DevExpress.Data;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// Interaction logic for DOCFView.xaml
    /// </summary>
    public partial class DOCFView : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Writes dt to filename. With showExcel true, the rows go into a new sheet of the workbook
        /// opened from filename, and the workbook is saved back to the same name as an XML
        /// spreadsheet. Otherwise the file is overwritten with a header line and then one
        /// comma-joined line per row.
        /// </summary>
        private void DetailDataToExcelColumnChange(DataTable dt, bool showExcel, string filename)
        {
            // Only a table with no columns is filled here, with one column per ResultSet property
            // and one row per item in ResultSets; a table that already has columns keeps its own
            // rows and loses only the S column.
            if (dt.Columns.Count == 0)
            {
                // Columns follow the order GetProperties returns, and that order is also the
                // column order of the exported file.
                foreach (PropertyInfo info in typeof(ResultSet).GetProperties())
                {
                    dt.Columns.Add(new DataColumn(info.Name, info.PropertyType));
                }
                foreach (ResultSet res in this.ResultSets)
                {
                    DataRow row = dt.NewRow();
                    foreach (PropertyInfo pi in typeof(ResultSet).GetProperties())
                    {
                        // Values are copied by property name, which works because each column was
                        // created with the name of the property it holds.
                        row[pi.Name] = pi.GetValue(res, null);
                    }
                    dt.Rows.Add(row);
                }
                // ExchangeCode and S are removed after the rows are filled, so their values are
                // dropped together with the columns.
                if (dt.Columns.Contains("ExchangeCode"))
                {
                    dt.Columns.Remove("ExchangeCode");
                }
                if (dt.Columns.Contains("S"))
                {
                    dt.Columns.Remove("S");
                }
            }
            else if (dt.Columns.Contains("S"))
            {
                dt.Columns.Remove("S");
            }
            if (showExcel)
            {
                Excel.Application application;
                try
                {
                    // The COM class is created from its class id and cast to Excel.Application. If
                    // creation fails, the user sees an error box and nothing is written.
                    application = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                }
                catch (Exception exception)
                {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("There should atleast one ms office excel to export file", "DOCF", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.Close, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    return;
                }
                try
                {
                    // Opens the existing workbook at filename, so the file must already be there;
                    // the 1 is passed as the UpdateLinks argument.
                    Excel.Workbook workbook = application.Workbooks.Open(filename, 1);
                    // Adds a single sheet (Count 1), with Before and After left missing so Excel
                    // places it where it puts new sheets by default.
                    Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, 1, System.Reflection.Missing.Value);
                    string[] columnHeaders = new string[dt.Columns.Count];
                    for (int indexX = 0; indexX < dt.Columns.Count; indexX++)
                    {
                        columnHeaders[indexX] = dt.Columns[indexX].ColumnName;
                    }
                    // val1 is the letter of the last column, so every row is written across A to
                    // val1; for example, 5 columns give "E" and ranges A1:E1, A2:E2 and so on.
                    string val1 = this.GetEndRange("A", dt.Columns.Count);
                    int num3 = 1;
                    // The header goes into row 1 as one array assignment.
                    Excel.Range headerRange = worksheet.get_Range("A" + num3, val1 + num3);
                    headerRange.set_Value(Type.Missing, columnHeaders);
                    FormatExcelHeader(headerRange);
                    // The same array is reused for every row, and every slot is overwritten
                    // because index runs across all columns.
                    object[] rowHeader = new object[dt.Columns.Count];
                    // Data starts at row 2, directly under the header.
                    int rowCounter = 2;
                    int index = 0;
                    foreach (DataRow drResult in dt.Rows)
                    {
                        index = 0;
                        foreach (DataColumn dataColumn in dt.Columns)
                        {
                            rowHeader[index] = drResult[dataColumn.ColumnName];
                            index++;
                        }
                        // Each row is written with one range assignment, so there is one COM call
                        // per row.
                        worksheet.get_Range("A" + rowCounter, val1 + rowCounter).set_Value(Type.Missing, rowHeader);
                        rowCounter++;
                    }
                    object missingType = System.Reflection.Missing.Value;
                    // AutoFit on the entire columns of the header row sizes the columns to the
                    // widest value in any row.
                    worksheet.get_Range("A1", val1 + "1").EntireColumn.AutoFit();
                    // The column number goes up by one per column and is turned into its letter
                    // with GetEndRange.
                    int str = 1;
                    foreach (DataColumn column3 in dt.Columns)
                    {
                        if (column3.DataType == typeof(float) || column3.DataType == typeof(double))
                        {
                            // Float and double columns get two decimals from row 1 to row Count+1,
                            // covering the header and every data row; for example, 10 rows format
                            // rows 1 to 11 of that column.
                            worksheet.get_Range(this.GetEndRange("A", str) + "1", this.GetEndRange("A", str) + (dt.Rows.Count + 1)).NumberFormat = "0.00";
                        }
                        str++;
                    }
                    // Saves under the same filename in the XML spreadsheet format.
                    workbook.SaveAs(filename, Excel.XlFileFormat.xlXMLSpreadsheet, missingType, missingType, false, false, Excel.XlSaveAsAccessMode.xlNoChange, missingType, missingType, missingType, missingType, missingType);
                }
                catch (Exception exception2)
                {
                    // Export errors are only logged, and the user sees no message for them.
                    GeneralEvents.Reference.RaiseLogEvent(this, "Failed while Exporting MarketWatch list to excelsheet." + exception2.ToString());
                }
                finally
                {
                    // Quit runs in finally, so Excel is asked to close after both success and
                    // failure.
                    if (application != null)
                    {
                        application.Quit();
                    }
                }
            }
            else
            {
                // The false argument makes the writer overwrite any existing file.
                StreamWriter writer = new StreamWriter(filename, false);
                int num = dt.Columns.Count;
                for (int i = 0; i < num; i++)
                {
                    // Writes the DataColumn's text form, which is its name for a column without an
                    // expression.
                    writer.Write(dt.Columns[i]);
                    if (i < num - 1)
                    {
                        writer.Write(",");
                    }
                }
                writer.Write(writer.NewLine);
                foreach (DataRow row2 in dt.Rows)
                {
                    for (int j = 0; j < num; j++)
                    {
                        // A DBNull cell leaves an empty field between the commas, so every line
                        // keeps the same number of fields; other values are written with ToString
                        // as they are.
                        if (!Convert.IsDBNull(row2[j]))
                        {
                            writer.Write(row2[j].ToString());
                        }
                        if (j < num - 1)
                        {
                            writer.Write(",");
                        }
                    }
                    writer.Write(writer.NewLine);
                }
                // Closing flushes the buffered text to the file.
                writer.Close();
            }
        }
		
		/// <summary>
		/// Returns the Excel column letters that lie colIndex-1 columns to the right of
		/// startColumn, working in 1-based column numbers. For example, ("A", 28) gives 28,
		/// remainder 2 is "B", (28-2)/26 = 1 adds "A", and the result is "AB". The result is empty
		/// when the column falls outside 1 to 256, and null when an exception is thrown, such as
		/// for an empty startColumn.
		/// </summary>
		public string GetEndRange(string startColumn, int colIndex)
        {
            try
            {
                char[] chArray = startColumn.ToCharArray();
                int num = 0;
                // Subtracting '@', the character just before 'A', maps 'A' to 1 and 'Z' to 26.
                num = chArray[0] - '@';
                if (chArray.Length > 1)
                {
                    // A second letter is added on base 26, so "AB" becomes 1*26+2 = 28.
                    num = (num * 0x1a) + (chArray[1] - '@');
                }
                // One is subtracted so that colIndex 1 returns startColumn itself.
                colIndex = (colIndex - 1) + num;
                // The cap of 256 means the highest result is "IV": 256 leaves remainder 22 ("V")
                // and (256-22)/26 = 9 ("I").
                if ((colIndex > 0x100) || (colIndex < 1))
                {
                    return string.Empty;
                }
                string str = string.Empty;
                num = colIndex % 0x1a;
                // A zero remainder means the last letter is 'Z', so 52 gives "Z" and then
                // (52-26)/26 = 1 adds "A", giving "AZ".
                if (num == 0)
                {
                    num = 0x1a;
                }
                str = ((char)(num + 0x40)).ToString();
                // Only one leading letter is ever added, which is enough for numbers up to 256.
                if ((colIndex - num) > 0)
                {
                    str = ((((char)(((colIndex - num) / 0x1a) + 0x40)).ToString() + str) as object).ToString();
                }
                return str;
            }
            catch (Exception exception)
            {
                // Null is returned on error, and callers concatenate the result directly into
                // range addresses.
                GeneralEvents.Reference.RaiseLogEvent(this, exception.GetFullException());
                return null;
            }
        }

        /// <summary>
        /// Gives the header range a font colour and a fill colour as numeric Excel colour values,
        /// and makes it bold.
        /// </summary>
        private static void FormatExcelHeader(Excel.Range header)
        {
            header.Font.Color = 8388736;
            header.Interior.Color = 2003199;
            header.Font.Bold = true;
        }

        private void mnuAddScripAdvance_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// To Handle Adding scrip to option chain window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuAddOptionChain_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Builds the option chain request from fe, the row stored by the right-click handler.
            // If fe is null, the exception is caught and logged.
            try
            {
                OptionChainInfo info = new OptionChainInfo();

                info.ExchangeShort = fe.ExchangeShort;
                // ExchangeCode is copied only for MCX and NCDEX, and both branches do the same;
                // other exchanges leave it at its default.
                if (info.ExchangeShort == "MCX")
                {
                    info.ExchangeCode = fe.ExchangeCode;
                }
                else if (info.ExchangeShort == "NCDEX")
                {
                    info.ExchangeCode = fe.ExchangeCode;
                }

                info.ScripCode = fe.ScripCode;
                info.ScripName = fe.ScripName;
                //Sends the Option Chain Request to the DataParcel which handles further.
                if (fr != null)
                    this.fr(info);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception in  Add Option Chain " + ex.GetFullException());
            }
        }

        private void txtVal_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Validation runs against gy, not the sender, allowing values from 0 to
            // float.MaxValue.
            Global.Utils.Utils.validateFloatNumbers(gy, e, false, 0, float.MaxValue);
        }
        /// <summary>
        /// To handle HyperLink click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // The cast needs the selected item to be a DOCFSetting, and a null selection does
            // nothing. The segment string is compared with the names of six Exchange values, and
            // any other segment gets no message.
            DOCFSetting documentdata = (DOCFSetting)gu.SelectedItem;
            if (documentdata == null)
                return;
            if (documentdata.MarketSegment == Exchange.BSE_CM.ToString() || documentdata.MarketSegment == Exchange.BSE_FO.ToString())
            {
                var res = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please refer Accord 1 in the cell instrument", "Documentation", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.Close, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
            }
            else if (documentdata.MarketSegment == Exchange.NSE_CM.ToString() || documentdata.MarketSegment == Exchange.NSE_FO.ToString())
            {
                var res = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please refer Accord 2 in the cell instrument", "Documentation", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.Close, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
            }
            else if (documentdata.MarketSegment == Exchange.MCX.ToString() || documentdata.MarketSegment == Exchange.MCXSX.ToString())
            {
                var res = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please refer Accord 3 in the cell instrument", "Documentation", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.Close, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
            }
        }

        #region COMMANDS

        #region Add Market segment Code

        /// <summary>
        /// Validates decimal text input for the price box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtResActPrice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Setting Handled to true stops the typed text from reaching the box.
                e.Handled = Global.Utils.Utils.checkDecimalValue(sender, e.Text, 2, false, false, 0);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }

        /// <summary>
        /// Blocks spaces in the price box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtResActPrice_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Setting Handled to true stops the key when checkspace rejects it.
                e.Handled = Global.Utils.Utils.checkspace(sender, e, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }
        /// <summary>
        /// MKT watch subscription Checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkSubscribedMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any error from SelectedSymbol is logged and not shown.
                SelectedSymbol();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.ToString());
            }
        }
        #endregion Add Market segment Code

        private void grdView_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // With no visible rows nothing is stored, so fe keeps the row from an earlier
                // click.
                if (grdView.Grid.VisibleRowCount == 0)
                    return;

                // The row at handle fv is kept in fe so that the context menu, such as the option
                // chain item, acts on it.
                fe = (ResultSet)grdView.Grid.GetRow(fv);

                // Clearing the focused row means the next click on the same row is handled again.
                grdView.FocusedRow = null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Exception in Move Row To MW " + ex.ToString());
            }
        }



        private void grdView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Ignores clicks when no row is focused (negative handle) and right-button clicks,
                // which are left to the right-button handler.
                if (grdView.FocusedRowHandle < 0 || e.ChangedButton == MouseButton.Right)
                    return;

                // The focused row of the grid is read here, and its exchange and scrip are passed
                // to fn.
                ResultSet selectedSet = (ResultSet)grdView.Grid.GetRow(grdView.FocusedRowHandle);
                // fn is called without a null check, and any exception it throws is caught and
                // logged below.
                fn(this, selectedSet.ExchangeShort, selectedSet.ScripCode);

                grdView.FocusedRow = null;
                // The row is kept in go after the grid focus is cleared.
                go = selectedSet;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.GetFullException());
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox chk = sender as CheckBox;
                if (chk == null)
                    return;

                // The Tag must hold the MarketSegment; without one, the tree sync is skipped and
                // only the text rebuild and CheckList run.
                MarketSegment segment = chk.Tag as MarketSegment;

                if (segment != null)
                {
                    this.checkMKSChildSelection(segment);
                }

                // The text is rebuilt after the tree sync, so it shows the updated parent states.
                this.SetSelectedMKSegment();

                this.CheckList<TreeView>(sender, typeof(TreeView), "segmentGrp");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent("Class Name : DOCFView. Method Name : CheckBox_CheckChanged. TradeTiger. ", ex.ToString());
            }
        }

        /// <summary>
        /// Automatic checking child nodes against parent node.
        /// </summary>
        /// <param name="segment">CheckBox_Checked event.</param>
        public void checkMKSChildSelection(MarketSegment segment)
        {
            // For "Select All", every top-level item and all of its ChildSource items take
            // segment.IsSelected. For any other item, the state is pushed to its Children and then
            // its parent is recomputed from the parent's ChildSource: none checked gives false,
            // some give null (indeterminate), all give true. For example, 2 of 3 checked gives
            // null.
            try
            {
                if (segment.Description == "Select All")
                {
                    foreach (var item in fi.ReportConditionsForDOCF.MarketSegmentList)
                    {
                        item.IsChecked = segment.IsSelected;
                        foreach (var items in item.ChildSource)
                        {
                            items.IsChecked = segment.IsSelected;
                        }
                    }
                }
                else
                {
                    if (segment.Children != null)
                    {
                        if (segment.Children.Count > 0)
                        {
                            // A snapshot of the children is taken with ToList, because setting
                            // IsSelected can change the bound collection while it is being walked.
                            foreach (var item in segment.Children.ToList())
                            {
                                item.IsSelected = segment.IsSelected;
                            }
                        }
                    }

                    if (segment.ParentSource != null)
                    {
                        // The parent is matched by reference against the first ParentSource entry,
                        // and only top-level items of MarketSegmentList are searched.
                        var e = fi.ReportConditionsForDOCF.MarketSegmentList.Where(item => item == segment.ParentSource.FirstOrDefault()).ToList().FirstOrDefault();
                        if (e != null)
                        {
                            int parentCount = e.ChildSource.Count;
                            // Children that are indeterminate (null) do not count as checked.
                            int childCount = e.ChildSource.Where(p => p.IsChecked == true).ToList().Count();

                            // This also covers a parent with no children, which becomes unchecked.
                            if (childCount <= 0)
                            {
                                e.IsChecked = false;
                            }
                            else if (childCount < parentCount)
                            {
                                e.IsChecked = null;
                            }
                            else if (childCount == parentCount)
                            {
                                e.IsChecked = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent("Class Name : DOCFView, Method Name : checkMKSChildSelection. TradeTiger.", ex.ToString());
            }
        }

        /// <summary>
        /// check select all CHECK BOX FOR MARKET SEGMENT
        /// </summary>
        public void checkSelectAll()
        {
            try
            {
                // If no item is named "Select All", selectAll is null and setting it throws, which
                // is caught and logged.
                var selectAll = fi.ReportConditionsForDOCF.MarketSegmentList.Where(k => k.DisplayMember == "Select All").FirstOrDefault();
                int parentNodeCount = 0;
                int allChildCount = 0;
                // Counts user-selectable top-level items and the children of user-selectable
                // parents. Children of other parents are not counted even when checked.
                foreach (var e in fi.ReportConditionsForDOCF.MarketSegmentList.Where(f => f.DisplayMember != "Select All"))
                {
                    if (e.IsUserSelectable)
                    {
                        parentNodeCount++;
                        if (e.IsChecked != null)
                        {
                            if ((bool)e.IsChecked)
                            {
                                allChildCount++;
                            }
                        }
                    }
                    foreach (var childs in e.ChildSource)
                    {
                        if (e.IsUserSelectable)
                        {
                            parentNodeCount++;
                            if (childs.IsChecked != null)
                            {
                                if ((bool)childs.IsChecked)
                                {
                                    allChildCount++;
                                }
                            }
                        }
                    }
                }
                // Works like the parent check: none checked gives false, some give indeterminate,
                // all give true. For example, 4 counted with 4 checked gives true, and a count of
                // zero gives false.
                if (allChildCount <= 0)
                {
                    selectAll.IsChecked = false;
                }
                else if (allChildCount < parentNodeCount)
                {
                    selectAll.IsChecked = null;
                }
                else if (allChildCount == parentNodeCount)
                {
                    selectAll.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent("Class Name : DOCFViewModel, Method Name : checkSelectAll. TradeTiger. Methodname", ex.ToString());
            }
        }
        private void D(string name)
        {
        }

        /// <summary>
        /// Add selected Market Segment to textbox on selection of the check boxes.
        /// </summary>
        public void SetSelectedMKSegment()
        {
            try
            {
                // Rebuilds fg from scratch on each call, so unchecking an item removes it from the
                // text.
                fg = String.Empty;
                foreach (var item in fi.ReportConditionsForDOCF.MarketSegmentList)
                {
                    // "Select All" is skipped only when indeterminate; when checked and
                    // user-selectable, its name is included too.
                    if (item.IsChecked == null)
                    {
                        if (item.DisplayMember == "Select All")
                            continue;
                    }

                    if (item.IsUserSelectable)
                    {
                        // Checked and indeterminate items are both listed, because only false is
                        // left out.
                        if (item.IsChecked != false)
                        {
                            fg = String.Concat(fg, item.DisplayMember, ",");
                        }
                    }

                    if (item.ChildSource.Count > 0)
                    {
                        foreach (var childItem in item.ChildSource)
                        {
                            // Children are listed only under a user-selectable parent, matching
                            // the counting in checkSelectAll.
                            if (item.IsUserSelectable)
                            {
                                if (childItem.IsChecked == false)
                                {
                                    continue;
                                }

                                fg = String.Concat(fg, childItem.DisplayMember, ",");
                            }
                        }
                    }
                }
                //Erase The Last ',' character in string for formatting Improper display in control.
                if (fg.Length > 0)
                {
                    fg = fg.Substring(0, (fg.Length - 1));
                }
                // After the trim, one comma is added back, so the stored value always ends with a
                // comma; for example, "A" and "B" give fg "A,B" and "A,B,", and an empty selection
                // gives ",".
                fa = string.Concat(fg, ",");

                fi.ReportConditionsForDOCF.SelectedMarketSegment = fa;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, "Class Name : DOCFView, Method Name : SetSelectedMKSegment. TradeTiger. " + ex.ToString());
            }
        }

        #region Condition popup and unload
        private void Condition_Popup_Closed(object sender, EventArgs e)
        {
            // Only documents with IsSelected true are updated; the names of their checked
            // conditions are turned into SelectedCondition through ConvertIListToString, called on
            // a comma string.
            foreach (var document in fi.DocumentList.Where(d => d.IsSelected == true))
            {
                TickQuerySettings report = document.ReportConditionsForDOCF;
                string ConditionString = ",";
                report.SelectedCondition = ConditionString.ConvertIListToString(document.ReportConditionsForDOCF.SelectedCondtion.Where(c => c.IsChecked == true).ToList().Select(a => a.Name).ToList());
            }
            // The status is refreshed once, after every selected document has been updated.
            UpdateReportConditionStatus();
        }

        /// <summary>
        /// save DOCF file before closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DOCF_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The data is saved only when a file name is set, and any error is logged so that
                // the unload still completes.
                if (!FileName.IsEmpty())
                {
                    fi.DOCFDataObj.SerializeObject(FileName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogEvent(this, ex.GetFullException());
            }
        }

        #endregion Condition popup and unload

        #region Market price request
        private void RaiseMarketPriceRequest(List<MarketWatchItem> symbols)
        {
            // The list is passed to gm unchanged, and only when gm is set.
            if (gm != null)
                gm(symbols);
        }
		#endregion
        #endregion COMMANDS
    }
}
