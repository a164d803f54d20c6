/*
 * Sets up the columns of dq for the view selected in co, and handles the row actions of the same
 * control. ProcessGridIndex sets each configured column's Name to its field name without spaces.
 * It then restores a saved XML layout from the application's Layout folder, or else applies
 * configured or fixed visible positions. ProcessGridVisibility sets headers from the same per-view
 * settings, and SetColumnTemplates attaches cell templates and styles by view index. Double-click
 * handlers read the scrip and token of the focused row and pass them through GraphFunctionality to
 * ck. The greeks button collects rows into bw for cm, and most entry points log their own
 * exceptions instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.StrategyRepository;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Core;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindowRep.xaml
    /// </summary>
    public partial class FNOReportWindowRep : UserControl
    {

        /// <summary>
        /// Applies the cell templates and styles of the given view.
        /// </summary>
        /// <param name="viewIndex">index of the view</param>
        private void SetColumnTemplates(int viewIndex)
        {
            // The whole method is wrapped so that any failure is logged with its message and stack
            // trace instead of reaching the caller, and the remaining assignments for that view
            // are skipped.
            try
            {
                Style cellStyle;
                // The view index decides which columns get templates. Index 0 sets the scrip,
                // quantity and status templates plus the status style, 1 sets only the quantity
                // template, and 5 and 6 set the display template. Any other index leaves the
                // columns as they are.
                switch (viewIndex)
                {
                    case 0:
                        // Each column is checked for null before use, so a view that lacks the
                        // column skips that template instead of throwing.
                        if (dq.Columns[ModuleConstants.FNOTCOLSCRIP] != null)
                        {
                            // FindResource throws when the key is missing, unlike TryFindResource
                            // below. A missing template therefore jumps to the catch and skips
                            // every column after it in this case.
                            dq.Columns[ModuleConstants.FNOTCOLSCRIP].CellTemplate = this.FindResource("ScripCellTemplate") as DataTemplate;
                        }
                        if (dq.Columns[ModuleConstants.FNOTCOLPORDQTY] != null)
                        {
                            dq.Columns[ModuleConstants.FNOTCOLPORDQTY].CellTemplate = this.FindResource("QtyCellTemplate") as DataTemplate;
                        }
                        if (dq.Columns["STATUS_COL"] != null)
                        {
                            dq.Columns["STATUS_COL"].CellTemplate = this.FindResource("StatusCellTemplate") as DataTemplate;
                        }
                        // TryFindResource returns null rather than throwing, so a missing
                        // StatusCellStyle leaves the status column's style unchanged. This lookup
                        // starts from dq rather than from this control.
                        cellStyle = dq.TryFindResource("StatusCellStyle") as Style;
                        if (cellStyle != null)
                        {
                            if (dq.Columns["STATUS_COL"] != null)
                            {
                                dq.Columns["STATUS_COL"].CellStyle = cellStyle;
                            }
                        }
                        break;

                    // View 1 gets only the quantity template; its scrip and status columns keep
                    // whatever templates they already have.
                    case 1:
                        if (dq.Columns[ModuleConstants.FNOTCOLPORDQTY] != null)
                        {
                            dq.Columns[ModuleConstants.FNOTCOLPORDQTY].CellTemplate = this.FindResource("QtyCellTemplate") as DataTemplate;
                        }
                        break;

                    case 5:
                    case 6:
                        // The display template is applied only when dq has at least one visible
                        // row and the display column is shown. With zero rows this case changes
                        // nothing.
                        if (dq.VisibleRowCount != 0)
                        {
                            if (dq.Columns["DISPLAY_COL"].Visible)
                            {
                                dq.Columns["DISPLAY_COL"].DisplayTemplate = this.FindResource("DisplayCellTemplate") as ControlTemplate;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(string.Concat("SetColumnTemplates: ", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Processes the grid index.
        /// </summary>
        public void ProcessGridIndex()
        {
            // Failures in views 1 to 4 are caught by this outer handler. View 0 has its own inner
            // handler, so its failures are logged under a different message and without a stack
            // trace.
            try
            {
                // Each index builds the path ApplicationPath\Layout\FNO_<selected item text>.xml,
                // using the FNO_BS_ prefix for index 4. For example, a selected item whose text is
                // X gives ...\Layout\FNO_X.xml. When that file exists, the saved layout is used
                // instead of the built-in defaults.
                switch (co.SelectedIndex)
                {
                    case 0:
                        try
                        {
                            StringBuilder strBForOBConstants = new StringBuilder();
                            strBForOBConstants.Append(FoldersPath.Reference.ApplicationPath);
                            strBForOBConstants.Append(@"\Layout\");
                            strBForOBConstants.Append(string.Concat("FNO_", co.SelectedItem.ToString(), ".xml")); // --> layout file of the view

                            // Column Names are set before restoring because a DevExpress saved
                            // layout is matched to columns by Name. Removing spaces turns a field
                            // such as "Ord Qty" into the Name "OrdQty".
                            if (File.Exists(strBForOBConstants.ToString()))
                            {
                                // With no settings list for this view, the method returns without
                                // restoring the file or applying defaults, even when the layout
                                // file exists.
                                if (GridColumnSetting.Instance.FNORefOrderBook_L1 == null)
                                    return;
                                foreach (var field in GridColumnSetting.Instance.FNORefOrderBook_L1)
                                {
                                    // A configured field name with no matching column makes
                                    // Columns return null. The resulting exception goes to the
                                    // catch below, and the later fields are left unprocessed.
                                    dq.Columns[field.FieldName].Name = field.FieldName.Replace(" ", string.Empty);
                                }
                                dq.RestoreLayoutFromXml(strBForOBConstants.ToString());
                            }
                            else
                            {
                                // Without a saved file, each configured field supplies its own
                                // VisibleIndex and Visible flag. The Name is set the same way as
                                // in the restore branch.
                                if (GridColumnSetting.Instance.FNORefOrderBook_L1 == null)
                                    return;
                                foreach (var field in GridColumnSetting.Instance.FNORefOrderBook_L1)
                                {
                                    dq.Columns[field.FieldName].VisibleIndex = field.VisibleIndex;
                                    dq.Columns[field.FieldName].Visible = field.Visible;
                                    dq.Columns[field.FieldName].Name = field.FieldName.Replace(" ", string.Empty);
                                }
                            }
                        }
                        catch (Exception _e)
                        {
                            GeneralEvents.Reference.LogException(" FNO Order Book View" + _e.Message);
                        }
                        break;

                    // View 1 repeats the restore-or-default logic with the L2 settings. It has no
                    // local try, so its failures go to the outer handler.
                    case 1:
                        StringBuilder strBForOBConstants1 = new StringBuilder();
                        strBForOBConstants1.Append(FoldersPath.Reference.ApplicationPath);
                        strBForOBConstants1.Append(@"\Layout\");
                        strBForOBConstants1.Append(string.Concat("FNO_", co.SelectedItem.ToString(), ".xml")); // --> layout file of the view

                        if (File.Exists(strBForOBConstants1.ToString()))
                        {
                            if (GridColumnSetting.Instance.FNORefOrderBook_L2 == null)
                                return;
                            foreach (var field in GridColumnSetting.Instance.FNORefOrderBook_L2)
                            {
                                dq.Columns[field.FieldName].Name = field.FieldName.Replace(" ", string.Empty);
                            }
                            dq.RestoreLayoutFromXml(strBForOBConstants1.ToString());
                        }
                        else
                        {
                            if (GridColumnSetting.Instance.FNORefOrderBook_L2 == null)
                                return;
                            foreach (var field in GridColumnSetting.Instance.FNORefOrderBook_L2)
                            {
                                dq.Columns[field.FieldName].VisibleIndex = field.VisibleIndex;
                                dq.Columns[field.FieldName].Visible = field.Visible;
                                dq.Columns[field.FieldName].Name = field.FieldName.Replace(" ", string.Empty);
                            }

                            // The fixed ordering below runs only when the scrip column exists;
                            // otherwise the method returns after the per-field defaults. Where it
                            // runs, it replaces the VisibleIndex values that the L2 settings just
                            // gave these columns.
                            if (dq.Columns[ModuleConstants.FNOTCOLSCRIP] == null)
                                return;

                            dq.Columns[ModuleConstants.FNOTCOLSCRIP].VisibleIndex = 0;
                            dq.Columns[ModuleConstants.FNOTCOLPORDQTY].VisibleIndex = 1;
                            dq.Columns[ModuleConstants.FNOTCOLORDQTY].VisibleIndex = 2;
                            dq.Columns[ModuleConstants.FNOTCOLRWORDREASON].VisibleIndex = 3;
                            dq.Columns[ModuleConstants.FNOTCOLORDINSTRUCTION].VisibleIndex = 4;
                            dq.Columns[ModuleConstants.FNOTCOLTIMEOUT].VisibleIndex = 5;
                            dq.Columns[ModuleConstants.FNOTCOLTRADEQTY].VisibleIndex = 7;
                            dq.Columns[ModuleConstants.FNOTCOLOPENQTY].VisibleIndex = 8;
                            dq.Columns[ModuleConstants.FNOTCOLCOLDISQTY].VisibleIndex = 9;
                            dq.Columns[ModuleConstants.FNOTCOLCLDISQTY].VisibleIndex = 10;
                            dq.Columns[ModuleConstants.FNOTCOLCOLTRDQTY].VisibleIndex = 11;
                            dq.Columns[ModuleConstants.FNOTCOLCLTRDQTY].VisibleIndex = 12;
                            dq.Columns[ModuleConstants.FNOTCOLMKTLOTLMTQTY].VisibleIndex = 13;
                            dq.Columns[ModuleConstants.FNOTCOLCLMKTLOTQTY].VisibleIndex = 14;
                            dq.Columns[ModuleConstants.FNOTCOLMINQTY].VisibleIndex = 15;
                            dq.Columns[ModuleConstants.FNOTCOLCLMINQTY].VisibleIndex = 15;
                            dq.Columns[ModuleConstants.FNOTCOLTOTQTY].VisibleIndex = 16;
                            dq.Columns[ModuleConstants.FNOTCOLCTOTQTY].VisibleIndex = 17;
                            dq.Columns[ModuleConstants.FNOTCOLCOLREMAINQTY].VisibleIndex = 18;
                            dq.Columns[ModuleConstants.FNOTCOLAVERAGEQTY].VisibleIndex = 19;
                            dq.Columns[ModuleConstants.FNOTCOLCAVERAGEQTY].VisibleIndex = 20;
                            dq.Columns[ModuleConstants.FNOTCOLCANCELQTY].VisibleIndex = 20;
                            dq.Columns[ModuleConstants.FNOTCOLCOLTRDVAL].VisibleIndex = 21;
                            dq.Columns[ModuleConstants.FNOTCOLTRADEVALUE].VisibleIndex = 22;
                            dq.Columns[ModuleConstants.FNOTCOLCOLREMQTY].VisibleIndex = 23;
                        }
                        break;

                    // View 2 uses the L3 settings. In the default branch the child column is
                    // hidden after the per-field loop, so it stays hidden even when its setting
                    // says Visible.
                    case 2:
                        StringBuilder strBForOBConstants2 = new StringBuilder();
                        strBForOBConstants2.Append(FoldersPath.Reference.ApplicationPath);
                        strBForOBConstants2.Append(@"\Layout\");
                        strBForOBConstants2.Append(string.Concat("FNO_", co.SelectedItem.ToString(), ".xml")); // --> layout file of the view

                        if (File.Exists(strBForOBConstants2.ToString()))
                        {
                            if (GridColumnSetting.Instance.FNORefOrderBook_L3 == null)
                                return;
                            foreach (var field in GridColumnSetting.Instance.FNORefOrderBook_L3)
                            {
                                dq.Columns[field.FieldName].Name = field.FieldName.Replace(" ", string.Empty);
                            }
                            dq.RestoreLayoutFromXml(strBForOBConstants2.ToString());
                        }
                        else
                        {
                            if (GridColumnSetting.Instance.FNORefOrderBook_L3 == null)
                                return;
                            foreach (var field in GridColumnSetting.Instance.FNORefOrderBook_L3)
                            {
                                dq.Columns[field.FieldName].VisibleIndex = field.VisibleIndex;
                                dq.Columns[field.FieldName].Visible = field.Visible;
                                dq.Columns[field.FieldName].Name = field.FieldName.Replace(" ", string.Empty);
                            }
                            dq.Columns[ModuleConstants.FNOTCOLCHILD].Visible = false;
                        }
                        break;

                    // Views 3 and 4 have no settings list. A saved file is restored directly
                    // without renaming columns, and without one the VIEW3_ columns get fixed
                    // positions. VIEW3_COL4 and VIEW3_COL5 are placed at 4 and 3, so the fifth
                    // column appears before the fourth.
                    case 3:
                        StringBuilder strBForOBConstants3 = new StringBuilder();
                        strBForOBConstants3.Append(FoldersPath.Reference.ApplicationPath);
                        strBForOBConstants3.Append(@"\Layout\");
                        strBForOBConstants3.Append(string.Concat("FNO_", co.SelectedItem.ToString(), ".xml")); // --> layout file of the view

                        if (File.Exists(strBForOBConstants3.ToString()))
                        {
                            dq.RestoreLayoutFromXml(strBForOBConstants3.ToString());
                        }
                        else
                        {
                            dq.Columns["VIEW3_COL1"].VisibleIndex = 0;
                            dq.Columns["VIEW3_COL2"].VisibleIndex = 1;
                            dq.Columns["VIEW3_COL3"].VisibleIndex = 2;
                            dq.Columns["VIEW3_COL4"].VisibleIndex = 4;
                            dq.Columns["VIEW3_COL5"].VisibleIndex = 3;
                            dq.Columns["VIEW3_COL6"].VisibleIndex = 5;
                            dq.Columns["VIEW3_COL7"].VisibleIndex = 6;
                        }
                        break;

                    case 4:
                        StringBuilder strBForOBConstants4 = new StringBuilder();
                        strBForOBConstants4.Append(FoldersPath.Reference.ApplicationPath);
                        strBForOBConstants4.Append(@"\Layout\");
                        // Only index 4 uses the FNO_BS_ prefix, so its layout file is
                        // FNO_BS_<item>.xml rather than FNO_<item>.xml.
                        strBForOBConstants4.Append(string.Concat("FNO_BS_", co.SelectedItem.ToString(), ".xml")); // --> layout file of the view

                        if (File.Exists(strBForOBConstants4.ToString()))
                        {
                            dq.RestoreLayoutFromXml(strBForOBConstants4.ToString());
                        }
                        else
                        {
                            // The five VIEW4_ columns are placed in their natural order, 0 to 4,
                            // when no saved layout exists.
                            dq.Columns["VIEW4_COL1"].VisibleIndex = 0;
                            dq.Columns["VIEW4_COL2"].VisibleIndex = 1;
                            dq.Columns["VIEW4_COL3"].VisibleIndex = 2;
                            dq.Columns["VIEW4_COL4"].VisibleIndex = 3;
                            dq.Columns["VIEW4_COL5"].VisibleIndex = 4;
                        }
                        break;
                }
            }
            catch (Exception e_orderrepview)
            {
                GeneralEvents.Reference.LogException(string.Concat("ProcessGridIndex: ", e_orderrepview.Message, "\n", e_orderrepview.StackTrace));
            }
        }

        /// <summary> 
        /// Processes the grid visibility.
        /// </summary> 
        public void ProcessGridVisibility()
        {
            try
            {
                // Headers come from the same per-view settings lists that ProcessGridIndex uses,
                // matched by field name. Views 3 and 4 get fixed header strings instead.
                switch (co.SelectedIndex)
                {
                    case 0:
                        // For view 0 a null list only skips header setup, and the break ends the
                        // method normally. Views 1 and 2 return early instead, which for view 2
                        // also skips hiding the child and reason columns.
                        if (GridColumnSetting.Instance.FNORefOrderBook_L1 != null)
                        {
                            foreach (var field in GridColumnSetting.Instance.FNORefOrderBook_L1)
                            {
                                dq.Columns[field.FieldName].Header = field.Header;
                            }
                        }
                        break;

                    case 1:
                        if (GridColumnSetting.Instance.FNORefOrderBook_L2 == null)
                            return;
                        foreach (var field in GridColumnSetting.Instance.FNORefOrderBook_L2)
                        {
                            dq.Columns[field.FieldName].Header = field.Header;
                        }
                        break;

                    case 2:
                        if (GridColumnSetting.Instance.FNORefOrderBook_L3 == null)
                            return;
                        foreach (var field in GridColumnSetting.Instance.FNORefOrderBook_L3)
                        {
                            dq.Columns[field.FieldName].Header = field.Header;
                        }
                        // After the headers are set, the child and reason columns are hidden if
                        // they exist. This overrides any visibility set earlier for them.
                        if (dq.Columns[ModuleConstants.FNOTCOLCHILD] != null)
                        {
                            dq.Columns[ModuleConstants.FNOTCOLCHILD].Visible = false;
                        }
                        if (dq.Columns[ModuleConstants.FNOTCOLORDREASON] != null)
                        {
                            dq.Columns[ModuleConstants.FNOTCOLORDREASON].Visible = false;
                        }
                        break;

                    case 3:
                        dq.Columns["VIEW3_COL1"].Header = "VIEW3_HEADER1";
                        dq.Columns["VIEW3_COL2"].Header = "VIEW3_HEADER2";
                        dq.Columns["VIEW3_COL3"].Header = "VIEW3_HEADER3";
                        dq.Columns["VIEW3_COL4"].Header = "VIEW3_HEADER4";
                        dq.Columns["VIEW3_COL5"].Header = "VIEW3_HEADER5";
                        dq.Columns["VIEW3_COL6"].Header = "VIEW3_HEADER6";
                        dq.Columns["VIEW3_COL7"].Header = "VIEW3_HEADER7";
                        break;

                    case 4:
                        dq.Columns["VIEW4_COL1"].Header = "VIEW4_HEADER1";
                        dq.Columns["VIEW4_COL2"].Header = "VIEW4_HEADER2";
                        dq.Columns["VIEW4_COL3"].Header = "VIEW4_HEADER3";
                        dq.Columns["VIEW4_COL4"].Header = "VIEW4_HEADER4";
                        dq.Columns["VIEW4_COL5"].Header = "VIEW4_HEADER5";
                        break;
                }
            }
            catch (Exception e_orderrepview)
            {
                // The log entry adds the selected view index so a failure can be matched to the
                // view in which it happened.
                GeneralEvents.Reference.LogException(string.Concat(new object[]
                    {
                        "ProcessGridVisibility: ", e_orderrepview.Message, "\n", e_orderrepview.StackTrace,
                        " View: ", co.SelectedIndex
                    }));
            }
        }

        /// <summary>
        /// Gets whether a client is selected, as needed by the restricted client functionality.
        /// </summary>
        public bool ClientSelectedStatus()
        {
            try
            {
                // The result depends on ModuleConstants.User. DEMO always gives true, and RMS
                // gives true when advance orders are enabled; otherwise RMS gives true only when
                // ClientSearching returns a non-empty string. DIRECT and any other type fall
                // through to the check below.
                switch (ModuleConstants.User)
                {
                    case Constants.User.DEMO:
                        return true;

                    case Constants.User.RMS:
                        if (ProductSetting.Instance.IsAdvanceOrderEnabled == false)
                        {
                            if (string.IsNullOrEmpty(DesktopConstants.ClientSearching()))
                                return false;
                            else
                                return true;
                        }
                        else
                        {
                            return true;
                        }

                    case Constants.User.DIRECT:
                        break;

                    default:
                        break;
                }
                // After the switch, only ENABLERESTRICT gives false. DIRECT and any unlisted user
                // type give true.
                if (ModuleConstants.User == Constants.User.ENABLERESTRICT)
                    return false;
                else
                    return true;
            }
            catch (Exception fne)
            {
                // Any exception makes the method report that no client is selected, so callers see
                // a failure as not selected.
                GeneralEvents.Reference.LogException(string.Concat("1-0", fne.Message, "\n", fne.StackTrace));
                return false;
            }
        }    

        #region [AllocateFundTransfer
        /// <summary>
        /// for getting allocated fund in Equity
        /// </summary>
        internal void GetAllocatedFund()
        {
            try
            {
                // cb is assigned a new AllocateFundTransfer, built with the window from
                // GetOwnerWindow(), on every call.
                cb = new AllocateFundTransfer(GetOwnerWindow());
                // Each row of the client limit table overwrites the same two labels. With several
                // rows the last row's available and allowed limits are shown; with no rows the
                // labels keep their initial content.
                foreach (DataRow drAvailableFund in RequestUtilityNew.ObjRequestUtilityNew.oClientavailLimit.dtClientavalLmtReport.Rows)
                {
                    cb.txtCdslablenthree.Content = drAvailableFund[GetRMSReferVariable.AVALABLELIMIT].ToString();
                    cb.txtCdslablefour.Content = drAvailableFund[GetRMSReferVariable.ALLLOWEDLIMIT].ToString();
                }
                // ShowDialog does not return until the dialog is closed, so this method finishes
                // only after the user dismisses it.
                cb.ShowDialog();
            }
            catch (Exception estf)
            {
                GeneralEvents.Reference.LogException(string.Concat("estf", estf.Message, "\n", estf.StackTrace));
            }
        }

        /// <summary> 
        /// Handles the Click event of the btnTranFund control.
        /// </summary>  
        private void btnTranFund_Click(object sender, RoutedEventArgs e)
        {
            // A Copy of the limit table, holding its rows, is passed to halloffund before
            // ShowFundTransfer runs. This handler has no try, so any exception here reaches the
            // caller.
            ModuleConstants.halloffund(RequestUtilityNew.ObjRequestUtilityNew.oClientavailLimit.dtClientavalLmtReport.Copy());
            ShowFundTransfer();
        }
        #endregion

        #region GRAPH
        /// <summary> 
        /// Handles the MouseDoubleClick event of the gvFno control.
        /// To get double click on GRID 
        /// </summary>
        /// <param name="e">The e.</param> 
        private void gvFno_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Nothing happens unless a row is focused and the click hit a row. Negative row
                // handles mean no focused data row or a non-data row such as a group row.
                if (gvFno.FocusedRowHandle < 0)
                    return;
                if (gvFno.Grid != null)
                {
                    var point = e.OriginalSource as DependencyObject;
                    TableViewHitInfo info = gvFno.CalcHitInfo(point);
                    if (info.RowHandle < 0)
                        return;

                    // Values are read from the focused row, while the hit test only decides
                    // whether to go on. Both handled captions read the scrip the same way, but the
                    // order book view takes its token from FNOTCOLTOKEN and the buy/sell view from
                    // FNOTCLTOKEN. Other views ignore the double-click.
                    if (co.SelectedItem.ToString() == "Order Book View")
                    {
                        // The scrip text goes through PubFun.DirectType before use. A null cell
                        // value throws on ToString and is logged by the catch below.
                        string strScripShortName = PubFun.DirectType(dq.GetCellValue(gvFno.FocusedRowHandle, ModuleConstants.FNOTCOLSCRIP).ToString());
                        GraphFunctionality(strScripShortName, dq.GetCellValue(gvFno.FocusedRowHandle, ModuleConstants.FNOTCOLTOKEN).ToString());
                    }
                    else if (co.SelectedItem.ToString() == "Buy/Sell View")
                    {
                        string strScripShortName = PubFun.DirectType(dq.GetCellValue(gvFno.FocusedRowHandle, ModuleConstants.FNOTCOLSCRIP).ToString());
                        GraphFunctionality(strScripShortName, dq.GetCellValue(gvFno.FocusedRowHandle, ModuleConstants.FNOTCLTOKEN).ToString());
                    }
                }
            }
            catch (Exception exGridDoubleClick)
            {
                GeneralEvents.Reference.LogError("FNO Grid Double Click Failed", exGridDoubleClick);
            }
        }

        /// <summary>
        /// get graph detail 
        /// </summary>
        /// <param name="strScripShortName">scrip name</param>
        /// <param name="strToken">token </param>
        private void GraphFunctionality(string strScripShortName, string strToken)
        {
            try
            {
                // ck is invoked only when all four hold: the scrip name is non-empty, the token is
                // non-null, the token is non-empty, and a handler is attached. A null scrip name
                // throws on Length and is logged.
                if (strScripShortName.Length > 0)
                {
                    if (strToken != null)
                    {
                        if (strToken.Length > 0 && ck != null)
                        {
                            ck(this, strScripShortName, strToken);
                        }
                    }
                }

            }
            catch (Exception ex_strscripname)
            {
                GeneralEvents.Reference.LogError("GraphFunctionality: {0}", ex_strscripname);
            }
        }


        /// <summary>
        /// Handles the MouseDoubleClick event of the gridControlSub control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void gridControlSub_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridControl grid = sender as GridControl;
                // The hit test goes through ei, while cell values are read from the sender cast to
                // GridControl. If the sender is not a GridControl, grid is null and the
                // ItemsSource check throws into the catch.
                TableViewHitInfo info = ei.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (info.RowHandle < 0)
                    return;
                if (grid.ItemsSource == null)
                    return;
                // Only the "Order Book View" caption is handled here; for every other view the
                // double-click on this control does nothing.
                if (co.SelectedItem.ToString() == "Order Book View")
                {
                    string strChild = grid.GetFocusedRowCellValue(ModuleConstants.FNOTCOLSCRIP).ToString();
                    string strScripShortName = PubFun.DirectType(strChild);
                    // FNOTCLTOKEN is preferred when the focused row has a value for it, otherwise
                    // FNOTCOLTOKEN is used. Rows without the first token therefore still yield
                    // one.
                    if (grid.GetFocusedRowCellValue(ModuleConstants.FNOTCLTOKEN) != null)
                    {
                        GraphFunctionality(strScripShortName, grid.GetFocusedRowCellValue(ModuleConstants.FNOTCLTOKEN).ToString());
                    }
                    else
                    {
                        GraphFunctionality(strScripShortName, grid.GetFocusedRowCellValue(ModuleConstants.FNOTCOLTOKEN).ToString());
                    }
                }

            }
            catch (Exception exMouseDoubleClick)
            {
                GeneralEvents.Reference.LogError("gridControlSub_MouseDoubleClick :{0}", exMouseDoubleClick);
            }
        }
        #endregion

        #region [Portfolio Greeks]
       
        /// <summary>
        /// Handles the Click event of the btnportfgreeks control.
        /// </summary>
        private void btnportfgreeks_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.AddFnOStockToPortfolioGreek();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Adds the fn oo stock to portfolio greek.
        /// </summary>
        private void AddFnOStockToPortfolioGreek()
        {
            try
            {
                DataTable templistofdt = UpdateMarketWatchManager.GetMarketWatchColumnConfig();
                // bw is cleared first, so each click sends only the rows collected in this pass.
                this.bw.Clear();
                MarketWatchItem mwitem;

                // Each i from 0 to VisibleRowCount-1 is used as a row handle. Each row has its own
                // try, so a bad row is logged and the remaining rows are still processed.
                for (int i = 0; i < dq.VisibleRowCount; i++)
                {
                    try
                    {

                        mwitem = new MarketWatchItem();
                        mwitem.Name = dq.GetCellValue(i, ModuleConstants.FNOTCOLSCRIP).ToString();

                        mwitem.Key = PubFun.DirectType(mwitem.Name);

                        // Only the buy/sell view, checked through co.Text, fills in the token and
                        // looks up ScripDetail through MarketData.FetchScrip.
                        if (co.Text == "Buy/Sell View")
                        {
                            mwitem.Token = dq.GetCellValue(i, ModuleConstants.FNOTCLTOKEN).ToString();
                            mwitem.ScripDetail = (ScripMaster)MarketData.FetchScrip(mwitem.Exchange, mwitem.Token);
                        }

                        // Rows whose order quantity converts to 0 are left out; for example, "50"
                        // is added and "0" is not. A non-numeric or null quantity throws, and the
                        // inner catch skips that row.
                        if (Convert.ToInt32(dq.GetCellValue(i, ModuleConstants.FNOTCOLORDQTY).ToString()) != 0)
                        {
                            this.bw.Add(mwitem);

                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.LogException(string.Concat("FNO greek", ex.Message, "\n", ex.StackTrace));
                    }
                }
                // The visible columns for the FNO order book map are the list sent to cm along
                // with the items.
                templistofdt = PelraLix2Factory.StaticCollection.GetVisibleColumnForMarketWatch(Map.FNOOrderBook);
                // cm is called with the OptionChain type only when at least one row qualified and
                // a handler is attached. With no qualifying rows nothing is sent.
                if (this.bw.Count > 0 && this.cm != null)
                {
                    this.cm(DefaultMarketWatchType.OptionChain, this.bw, templistofdt);
                }

            }
            catch (Exception ex_greeks)
            {
                GeneralEvents.Reference.ErrorLog(this, string.Concat("AddFnOStockToPortfolioGreek: ", ex_greeks.Message, "\n", ex_greeks.StackTrace));
            }
        }
        #endregion
        #region MENU FOR CONTEXT MENU   

        /// <summary>
        /// Handles the Click event of the mnuFOChildModify control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void mnuFOChildModify_Click(object sender, RoutedEventArgs e)
        {
            // GetOrderForChildCancellation is asked for a Regular order with false as its last
            // argument. A null result, or no bo handler, means the click does nothing.
            IOrder o = GetOrderForChildCancellation(Pelralix.TradeTiger.Global.OrderType.Regular, sender, false);
            if (o != null)
            {
                if (bo != null)
                {
                    bo(o);
                }
            }
        }
        #endregion       
        #region DropdownSelectivity

        /// <summary>
        /// Clears the data source.
        /// </summary>
        public void ClearDataSource()
        {
            // Setting ItemsSource to null detaches the data, and RefreshData then makes dq show no
            // rows.
            dq.ItemsSource = null;
            dq.RefreshData();
        }

        #endregion
        #region [Export to Excel]

        /// <summary>
        /// Handles the ItemClick event of the mnuSaveSub control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.Xpf.Bars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void mnuSaveSub_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The FNO export folder under ApplicationPath is created if it does not exist yet,
                // before the save dialog opens.
                DirectoryInfo folders = new DirectoryInfo(FoldersPath.Reference.ApplicationPath + @"\\Export//FNO//");
                if (!folders.Exists)
                {
                    folders.Create();
                }

                System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
                dlg.DefaultExt = ".xls";
                dlg.InitialDirectory = System.Windows.Forms.Application.StartupPath + @"\\Export//FNO//";
                // The suggested name is the export folder, then eg.Text, an underscore and the
                // exchange date from ConvertDateWithoutSlash("_"). With DefaultExt set, an xls
                // extension is added when the user types none.
                dlg.FileName =
                    FoldersPath.Reference.ApplicationPath + @"\Export\FNO\" +
                    eg.Text + "_" +
                    Pelralix.TradeTiger.Global.Constants.ExchangeTime.ConvertDateWithoutSlash("_");

                dlg.Title = "Export to Excel";
                System.Windows.Forms.DialogResult result = dlg.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    PrintableControlLink pcl = new PrintableControlLink((TableView)eh.View);
                    // A name containing ".xlsx" at any position after the first character is
                    // exported directly through the print link as xlsx. Every other name takes the
                    // xls path below.
                    if (dlg.FileName.IndexOf(".xlsx") > 0)
                    {
                        pcl.ExportToXlsx(dlg.FileName);
                    }
                    else
                    {
                        // The current layout is saved into a memory stream and rewound to its
                        // start, so the same layout can be read back once the export is done.
                        using (MemoryStream ms = new MemoryStream())
                        {
                            eh.SaveLayoutToStream(ms);
                            ms.Seek(0, System.IO.SeekOrigin.Begin);
                            //To Remove Grouping before Exporting to Excel.  
                            TableView view = (eh.View) as TableView;
                            view.FreezeGrouping = false;
                            view.UnGroup();
                            try
                            {
                                TableView tableview = view as TableView;
                                // ShowGridLines asks the xls export to draw the grid lines around
                                // the exported cells.
                                DevExpress.XtraPrinting.XlsExportOptions options = new DevExpress.XtraPrinting.XlsExportOptions();
                                options.ShowGridLines = true;
                                tableview.ExportToXls(dlg.FileName, options);
                            }
                            finally
                            {
                                // Freezing is turned back on before the layout is restored. This
                                // also runs if the export throws, so the grouping comes back.
                                view.FreezeGrouping = true;
                                eh.RestoreLayoutFromStream(ms);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in folder creation, the dialog or either export are logged here. On the
                // xls path the finally block has already restored the layout before this runs.
                GeneralEvents.Reference.LogException(string.Concat("1-0", ex.Message, "\n", ex.StackTrace));
            }
        }

        #endregion

    }
}
