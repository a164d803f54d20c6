/*
 * Supplies the report window's selected customer id, admin user and Day/GTC value, and passes
 * market-watch and market-depth actions on to outside subscribers. It also sets up grid columns,
 * templates and saved layouts when the grids finish populating, and keeps master-detail row
 * expansion in step with an expand flag in the order report DataTable. The three selection getters
 * share one cascade: a directly selected value wins, then non-admins get null, then admins get the
 * profile value or the combo selection. The _isLoading and _isGridLoading fields are set while
 * VisiblityMaasterDetailLogic expands or collapses rows itself, so the expand and collapse
 * handlers do not write those changes back to the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// FNOReportWindow interface
    /// </summary>
    public partial class FNOReportWindow
    {
        #region Events

        /// <summary>
        /// Method is used to get selected admin user information(Currently used in manual mode activation only)
        /// </summary>
        /// <returns>AdminUserInfo instance</returns>
        public AdminUserInfo getSelectedAdminUserInfo()
        {
            // A non-null result needs all four conditions: the user is the admin, the report is
            // TickByTick, CurrentDetails is set and advance orders are enabled. If any one fails,
            // null is returned, and any exception is logged and also gives null.
            try
            {
                if (UserInfo.UserId != Constants.User.Admin
                    || GstTTExtension.ReportName != ReportsName.TickByTick
                    || GeneralDataTransfer.CurrentDetails == null 
                    || !Global.UserSettings.GetInstance().IsAdvanceOrderEnabled) return null;
                
                // The "as" cast gives null when nothing is selected or the selected object is not
                // an AdminUserInfo, so callers must handle null even when every condition above
                // passed.
                return comboUsers.GetSelectedTdSelObj() as AdminUserInfo;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, this, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Method is used to get selected cust id(Currently used in investor level cancel/three leg order neabling only
        /// </summary>
        /// <returns>CustId</returns>
        public string getSelectedCustid()
        {
            try
            {
                // A non-empty value from GetSelectedCustid always wins, whatever the user or
                // report type.
                var selectedCustId = GetSelectedCustid();
                if (!selectedCustId.IsNullOrEmpty()) return selectedCustId;

                // A non-admin without a directly selected value gets null, not the profile's
                // CustId.
                if (UserInfo.UserId != Constants.User.Admin) return null;
                if (GstTTExtension.ReportName != ReportsName.TickByTick)
                {
                    // Outside TickByTick the admin's own profile CustId is used, so the users
                    // combo is ignored there.
                    return Reference.User.CustId;
                }

                // TickByTick without current details, or with advance orders disabled, falls back
                // to the profile CustId in the same way.
                if (GeneralDataTransfer.CurrentDetails == null 
                    || !Global.UserSettings.GetInstance().IsAdvanceOrderEnabled) 
                        return Reference.User.CustId;
                
                var selobj = comboUsers.GetSelectedTdSelObj() as AdminUserInfo;

                // Only here does the users combo decide the result, and the null-conditional gives
                // null when no AdminUserInfo is selected.
                return selobj?.CustomerID;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, this, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Method is used to get selected Day(Currently used in Day/GTC neabling only)
        /// </summary>
        /// <returns>Day Value: 0 means GTC and 1 means Day</returns>
        private string Day()
        {
            try
            {
                // Same cascade as getSelectedCustid, but it yields DayOrGTC. For example, an admin
                // on TickByTick with current details, advance orders enabled and a combo user
                // whose DayOrGTC is "1" gets "1", which means Day.
                var selectedDay = GetSelectedDay();
                if (!selectedDay.IsNullOrEmpty()) return selectedDay;
                // A non-admin with no direct selection gets null, so callers cannot tell Day or
                // GTC from a missing value here.
                if (UserInfo.UserId != Constants.User.Admin) return null;

                if (GstTTExtension.ReportName != ReportsName.TickByTick)
                {
                    // Admins outside TickByTick use the Day/GTC value from their own profile.
                    return Reference.User.DayOrGTC;
                }

                if (GeneralDataTransfer.CurrentDetails == null 
                    || !Global.UserSettings.GetInstance().IsAdvanceOrderEnabled) 
                    return Reference.User.DayOrGTC;

                // The combo selection is consulted only after every fallback above has been ruled
                // out.
                var selobj = comboUsers.GetSelectedTdSelObj() as AdminUserInfo;

                return selobj?.DayOrGTC;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, this, ex.ToString());
                return null;
            }
        }

        #endregion Events

        #region Private Methods
        
        /// <summary>
        /// Method will fire on action and which is passed from outside window.
        /// This method recive three arguments and sent to outside.
        /// </summary>
        /// <param name="el"></param>
        private void fire_AddInMarketWatch(Tuple<ReportsName, string, List<MarketWatchItem>> el)
        {
            // The tuple is unpacked into report name, key and item list and forwarded in that same
            // order.
            var eventKey = el.Item2;
            var keyData = el.Item3;

            // With no subscribers the null-conditional invoke does nothing, so the action is
            // dropped silently.
            OnAddInMarketWatch?.Invoke(el.Item1, eventKey, keyData);
        }

        /// <summary>
        /// Method will fire on action and which is passed from outside window.
        /// This method recive one argument and sent to outside.
        /// </summary>
        /// <param name="e"></param>
        private void fire_MarketDepth(MarketWatchItem e)
        {
            // Forwards the item unchanged, and does nothing when no handler is attached.
            OnMarketDepth?.Invoke(e);
        }

        /// <summary>
        /// Method is used to fill controls in each data templates
        /// </summary>
        private void UpdateRowDetailIntoGrid()
        {
            try
            {
                // Each branch looks up a column by name and assigns to it only when the lookup is
                // non-null, so a report whose grid lacks a column is left unchanged. Report names
                // without a case are ignored.
                switch (ReportName)
                {
                    case ReportsName.OpenOrder:
                        if (gridOpenOrder.Columns[TtGlobal.GetMessageWithoutCode(12692)] != null)
                        {
                            // The template comes from GetResource through an "as" cast, so a
                            // missing resource or one of another type assigns null as the
                            // template.
                            gridOpenOrder.Columns[TtGlobal.GetMessageWithoutCode(12692)].CellTemplate = GetResource(TtGlobal.GetMessageWithoutCode(54773)) as DataTemplate;
                        }

                        if (gridOpenOrder.Columns[TtGlobal.GetMessageWithoutCode(299)] != null)
                        {
                            gridOpenOrder.Columns[TtGlobal.GetMessageWithoutCode(299)].CellTemplate = GetResource(TtGlobal.GetMessageWithoutCode(54792)) as DataTemplate;
                        }

                        // TryFindResource gives null when the key is absent, so the cell style is
                        // applied only when both the style and the column exist.
                        var mu = gridOpenOrder.TryFindResource(TtGlobal.GetMessageWithoutCode(50967)) as Style;
                        if (mu != null)
                        {
                            if (gridOpenOrder.Columns[TtGlobal.GetMessageWithoutCode(299)] != null)
                            {
                                gridOpenOrder.Columns[TtGlobal.GetMessageWithoutCode(299)].CellStyle = mu;
                            }
                        }
                        break;

                    case ReportsName.Tradebook:
                        if (gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(12692)] != null)
                        {
                            // Tradebook uses the main report grid, not gridOpenOrder, for the same
                            // column with a different template resource.
                            gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(12692)].CellTemplate = GetResource(TtGlobal.GetMessageWithoutCode(54831)) as DataTemplate;
                        }
                        break;
                    case ReportsName.AccountView:
                    case ReportsName.TickByTick:
                        // Columns are populated only when the key column is still missing and
                        // _isPopulated is false, which avoids repopulating a grid that already has
                        // its columns.
                        if (gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(24880)] == null
                            && !_isPopulated)
                        {
                            gridOrderReport.PopulateColumns();
                        }

                        if (gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(24880)] != null)
                        {
                            if (gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(24880)].Visible)
                            {
                                // The display template is set only on a visible column that has
                                // none yet, so calling this method again keeps a template that is
                                // already in place.
                                if (gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(24880)].DisplayTemplate == null)
                                    gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(24880)].DisplayTemplate = GetResource(TtGlobal.GetMessageWithoutCode(54854)) as ControlTemplate;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with message and stack trace and not rethrown, so a template
                // failure leaves the grid partly configured.
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(54865), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method is used to restore grid layout and which stored in LayoutFolder
        /// </summary>
        /// <param name="ReportLayout"></param>
        public void RestoreLayout(string ReportLayout)
        {
            try
            {
                // The layout name is appended straight onto LayoutFolder with no separator added,
                // so ReportLayout must carry any separator the folder path lacks.
                var path =
                    new StringBuilder(FoldersPath.LayoutFolder).Append(ReportLayout);

                // A missing layout file returns quietly and leaves the grid's current layout as it
                // is.
                if (!File.Exists(path.ToString())) return;

                // Only gridOrderReport is restored, whatever report the window shows.
                gridOrderReport.RestoreLayoutFromXml(path.ToString());
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(54918), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Grid getting populated with data after applying the style from xaml file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridOrderReport_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {

                // Shared handler for more than one grid, so the grid's Name decides which setup
                // runs below.
                var gridColumn = sender as GridControl;
                if (gridColumn == null)
                {
                    return;
                }

                // When a saved sort-order file exists, the main grid is set up through
                // PopulateLayout instead of the default sequence in the else branch.
                if (_sortOrder != null && File.Exists(_sortOrder))
                {
                    if (gridColumn.Name == TtGlobal.GetMessageWithoutCode(50720))
                    {
                        PopulateLayout();
                    }
                }
                else
                {
                    // If grid load fisrt time & clear column
                    if (gridColumn.Name == TtGlobal.GetMessageWithoutCode(50720))
                    {
                        // The order matters: columns are arranged, grid settings applied, cell
                        // templates filled into the now existing columns, notification filled,
                        // then columns arranged again.
                        ManagingColumns(gridColumn, false);
                        ApplyGridSettings();
                        UpdateRowDetailIntoGrid();
                        FillNotification();
                        ManagingColumns(gridColumn);
                    }
                }

                // This second grid is set up only when no saved selected-columns file exists, so a
                // saved column choice is not overwritten.
                if (gridColumn.Name == TtGlobal.GetMessageWithoutCode(29984))
                {
                    if (!File.Exists(_strSelectedColumns))
                    {
                        var tableView = gridColumn.View as TableView;

                        ManagingColumns(gridColumn, false);

                        ManagingColumns(gridColumn); // If we mangae one time its not work properly so caling twice

                        FillTilteIntoColumn(gridColumn);

                        // Column widths are filled from the table view with 0 as the start value.
                        FillWidthWithLayout(tableView, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // The log text holds ex.ToString(), which already contains the stack trace, and
                // then the stack trace again.
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(54973), ex.ToString() + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Manging the gird columns as per reports name
        /// This method is used to show and hide columns as requirements
        /// this method is used to managing columns of open order report
        /// this method is used to managing columns of tradebook
        /// this method is used to managing columns of bill report
        /// this method is used to managing columns of pending order
        /// this method is used to managing columns of trigger order
        /// </summary>
        /// <param name="gridData"></param>
        private void ManagingColumns(GridControl gridData, bool islayoutrestore = false)
        {
            try
            {
                // Dispatches on the report type and passes the layout-restore flag through
                // unchanged. Report types without a case leave the columns untouched.
                switch (ReportName)
                {
                    case ReportsName.OpenOrder:
                        SetColumnAttributesForOpenOrders(gridData, islayoutrestore);
                        break;
                    case ReportsName.Tradebook:
                        SetColumnAttributesForTradeBooks(gridData, islayoutrestore);
                        break;

                    case ReportsName.BillReport:
                        SetColumnAttributesForBillReport(gridData, islayoutrestore);
                        break;

                    case ReportsName.PendingOrder:
                        SetColumnAttributesForPendingOrders(gridData, islayoutrestore);
                        break;

                    case ReportsName.TriggerOrder:
                        SetColumnAttributesForTriggerOrders(gridData, islayoutrestore);
                        break;

                    // AccountView and TickByTick share one column setup, just as they share one
                    // template branch in UpdateRowDetailIntoGrid.
                    case ReportsName.AccountView:
                    case ReportsName.TickByTick:
                        SetColumnAttributesForOrderReport(gridData, islayoutrestore);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55068), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes true into the expand-flag column of the matching order row so the table records
        /// the row as expanded.
        /// </summary>
        private void gridOrderReport_MasterRowExpanded(object sender, RowEventArgs e)
        {
            try
            {
                // Skipped while VisiblityMaasterDetailLogic expands rows itself, because it sets
                // the flag through SetCellValue instead.
                if (_isLoading)
                {
                    return;
                }

                var senderGrid = sender as GridControl;
                if (senderGrid == null) return;

                // The row's primary id is read as a string and built into a DataTable.Select
                // filter between two message-table strings.
                var primaryid =
                    Convert.ToString(senderGrid.GetCellValue(e.RowHandle, TtGlobal.GetMessageWithoutCode(8114)));
                var dr =
                    RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Select(TtGlobal.GetMessageWithoutCode(225) + primaryid + TtGlobal.GetMessageWithoutCode(273));

                // No matching row means nothing is written, and only the first match is updated
                // even if several rows share the id.
                if (dr.Length <= 0) return;
                // BeginEdit and EndEdit bracket the change so the row commits it as a single edit.
                dr[0].BeginEdit();
                dr[0][TtGlobal.GetMessageWithoutCode(7963)] = true;
                dr[0].EndEdit();
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55145), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
            }
        }

        private void gridOrderReport_MasterRowCollapsed(object sender, RowEventArgs e)
        {
            try
            {
                // Skipped while _isGridLoading is set, which VisiblityMaasterDetailLogic does
                // before it clears flags and collapses rows itself.
                if (_isGridLoading)
                {
                    return;
                }

                var senderGrid = sender as GridControl;

                if (senderGrid != null)
                {
                    var primaryid = Convert.ToString(senderGrid.GetCellValue(e.RowHandle, TtGlobal.GetMessageWithoutCode(8114)));
                    var dr =
                        RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Select(TtGlobal.GetMessageWithoutCode(225) + primaryid + TtGlobal.GetMessageWithoutCode(273));

                    if (dr.Length > 0)
                    {
                        dr[0].BeginEdit();
                        // Mirrors the expanded handler and clears the flag on the first matching
                        // order row.
                        dr[0][TtGlobal.GetMessageWithoutCode(7963)] = false;
                        dr[0].EndEdit();

                    }

                    // When the grid shows a single row whose detail column holds the message-218
                    // value, the view is scrolled back to the top after the collapse.
                    if (senderGrid.VisibleRowCount == 1)
                    {
                        var detailcol = Convert.ToString(senderGrid.GetCellValue(e.RowHandle, TtGlobal.GetMessageWithoutCode(189)));

                        if (detailcol == TtGlobal.GetMessageWithoutCode(218))
                        {
                            var grid = senderGrid.View as TableView;
                            FillRowHandler(grid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55242), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Scrolls the view's scroll viewer to the given vertical offset, with 0 meaning the top,
        /// and does nothing when GetScrollViewer finds none.
        /// </summary>
        private void FillRowHandler(TableView view, double numb = 0)
        {
            try
            {
                var scroll = GetScrollViewer(view);
                if (scroll != null)
                {
                    scroll.ScrollToVerticalOffset(numb);
                }
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55341), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);

            }
        }

        /// <summary>
        /// With tagop true, rows whose detail column holds the message-218 value get the flag set
        /// true and are expanded, and every other row has its flag cleared and is collapsed. With
        /// tagop false, every row has its flag cleared and is collapsed.
        /// </summary>
        private void VisiblityMaasterDetailLogic(GridControl sender, bool tagop)
        {
            try
            {
                var rows = sender.VisibleRowCount;

                // A grid with no visible rows returns at once. The loop index is passed straight
                // to the grid as the row handle.
                if (rows <= 0) return;

                if (tagop)
                {
                    for (var i = 0; i < rows; i++)
                    {
                        var detailcol = Convert.ToString(sender.GetCellValue(i, TtGlobal.GetMessageWithoutCode(189)));
                        // A null flag cell is replaced by the message-1023 string, and the next
                        // line does the same for an empty one. Convert.ToBoolean must be able to
                        // parse that string, or the row's FormatException is caught and logged
                        // below.
                        var expandcol = sender.GetCellValue(i, TtGlobal.GetMessageWithoutCode(7963)) == null ? TtGlobal.GetMessageWithoutCode(1023) : Convert.ToString(sender.GetCellValue(i, TtGlobal.GetMessageWithoutCode(7963)));

                        if (expandcol.IsNullOrEmpty()) expandcol = TtGlobal.GetMessageWithoutCode(1023);
                        try
                        {
                            // Set before any expansion so gridOrderReport_MasterRowExpanded
                            // returns early instead of writing to the order table.
                            _isLoading = true;
                            if (!Convert.ToBoolean(expandcol))
                            {
                                if (detailcol == TtGlobal.GetMessageWithoutCode(218))
                                {
                                    sender.SetCellValue(i, TtGlobal.GetMessageWithoutCode(7963), true);
                                }
                            }

                            // Expansion depends only on the detail column, not on the flag's old
                            // value, so a flag that was already true still expands a collapsed
                            // row.
                            if (detailcol == TtGlobal.GetMessageWithoutCode(218))
                            {
                                if (!sender.IsMasterRowExpanded(i))
                                {
                                    sender.ExpandMasterRow(i);
                                }
                            }
                            else
                            {
                                if (Convert.ToBoolean(expandcol))
                                {
                                    // Set before the flag is cleared so the collapse handler
                                    // ignores the changes made here.
                                    _isGridLoading = true;
                                    sender.SetCellValue(i, TtGlobal.GetMessageWithoutCode(7963), false);
                                }

                                // Collapses only rows that are expanded, so rows that are already
                                // collapsed are left alone.
                                if (sender.IsMasterRowExpanded(i)) sender.CollapseMasterRow(i);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55398), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
                        }
                        finally
                        {
                            // Both guards are reset after every row, even when that row threw, so
                            // the handlers work again once the loop ends.
                            _isLoading = false;
                            _isGridLoading = false;
                        }

                    }
                }
                else
                {
                    for (var i = 0; i < rows; i++)
                    {
                        // Same null and empty defaulting of the flag as in the expand branch.
                        var expandcol = sender.GetCellValue(i, TtGlobal.GetMessageWithoutCode(7963)) == null ? TtGlobal.GetMessageWithoutCode(1023) : Convert.ToString(sender.GetCellValue(i, TtGlobal.GetMessageWithoutCode(7963)));

                        if (expandcol.IsNullOrEmpty()) expandcol = TtGlobal.GetMessageWithoutCode(1023);

                        try
                        {
                            _isGridLoading = true;
                            if (Convert.ToBoolean(expandcol))
                            {
                                sender.SetCellValue(i, TtGlobal.GetMessageWithoutCode(7963), false);
                            }

                            // The continue still runs the finally block, so _isGridLoading is
                            // reset for rows that are already collapsed.
                            if (!sender.IsMasterRowExpanded(i)) continue;
                            sender.CollapseMasterRow(i);
                        }
                        catch (Exception ex)
                        {
                            LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(53427), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
                        }
                        finally
                        {
                            _isGridLoading = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-row blocks, such as reading VisibleRowCount, are logged
                // here and end the method.
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55481), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
            }
        }


        /// <summary>
        /// Method is used to get appropriate item from the logical tree according to passed type
        /// </summary>
        /// <typeparam name="T">System.Windows.DependencyObject</typeparam>
        /// <param name="parent">System.Windows.DependencyObject</param>
        /// <param name="childName">Childname</param>
        /// <returns>childname System.Windows.DependencyObject</returns>
        public T FindChildLogical<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            // Searches the logical tree under parent by element name. A null parent or no match
            // gives null, while a match of another type makes the cast throw InvalidCastException.
            return parent == null ? null : (T)LogicalTreeHelper.FindLogicalNode(parent, childName);
        }

        #endregion Private Methods
    }

}
