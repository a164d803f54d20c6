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
            try
            {
                if (UserInfo.UserId != Constants.User.Admin
                    || GstTTExtension.ReportName == ReportsName.TickByTick
                    || GeneralDataTransfer.CurrentDetails == null 
                    || !Global.UserSettings.GetInstance().IsAdvanceOrderEnabled) return null;
                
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
                // An explicit selection always wins. Non-admin users get null, and admins fall
                // back to their own customer ID unless the TickByTick report with advance orders
                // enabled lets the user combo decide.
                var selectedCustId = GetSelectedCustid();
                if (!selectedCustId.IsEmptyOrNullString()) return selectedCustId;

                if (UserInfo.UserId != Constants.User.Admin) return null;
                if (GstTTExtension.ReportName != ReportsName.TickByTick)
                {
                    return Reference.User.CustId;
                }

                if (GeneralDataTransfer.CurrentDetails == null 
                    || !Global.UserSettings.GetInstance().IsAdvanceOrderEnabled) 
                        return Reference.User.CustId;
                
                var selobj = comboUsers.GetSelectedTdSelObj() as AdminUserInfo;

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
                // Follows the same precedence as getSelectedCustid, returning the Day/GTC value
                // instead of the customer ID.
                var selectedDay = GetSelectedDay();
                if (!selectedDay.IsEmptyOrNullString()) return selectedDay;
                if (UserInfo.UserId != Constants.User.Admin) return null;

                if (GstTTExtension.ReportName != ReportsName.TickByTick)
                {
                    return Reference.User.DayOrGTC;
                }

                if (GeneralDataTransfer.CurrentDetails == null 
                    || !Global.UserSettings.GetInstance().IsAdvanceOrderEnabled) 
                    return Reference.User.DayOrGTC;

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
            var eventKey = el.Item2;
            var keyData = el.Item3;

            OnAddInMarketWatch?.Invoke(el.Item1, eventKey, keyData);
        }

        /// <summary>
        /// Method will fire on action and which is passed from outside window.
        /// This method recive one argument and sent to outside.
        /// </summary>
        /// <param name="e"></param>
        private void fire_MarketDepth(MarketWatchItem e)
        {
            OnMarketDepth?.Invoke(e);
        }

        /// <summary>
        /// Maps the window Header to a segment name by comparing it with message texts. When no
        /// header matches, when the AppID is not one of the three listed, or when an exception
        /// occurs, an empty string is returned.
        /// </summary>
        private string SegmentCheck()
        {
            var sgmt = string.Empty;

            try
            {
                if (Header.Equals(TtGlobal.GetMessageWithoutCode(54548)) ||
                    Header.Equals(TtGlobal.GetMessageWithoutCode(367)) ||
                    Header.Equals(TtGlobal.GetMessageWithoutCode(378)))
                {
                    sgmt = Constants.SegmentType.NSECM.ToString();
                }
                else if (Header.Equals(TtGlobal.GetMessageWithoutCode(50294)) ||
                         Header.Equals(TtGlobal.GetMessageWithoutCode(19874)) ||
                         Header.Equals(TtGlobal.GetMessageWithoutCode(19889)))
                {
                    sgmt = Constants.SegmentType.NSEFO.ToString();
                }
                else if (Header.Equals(TtGlobal.GetMessageWithoutCode(50340)) ||
                         Header.Equals(TtGlobal.GetMessageWithoutCode(41663)) ||
                         Header.Equals(TtGlobal.GetMessageWithoutCode(50325)))
                {
                    sgmt = Constants.SegmentType.BSEFO.ToString();
                }
                else if (Header.Equals(TtGlobal.GetMessageWithoutCode(52477)))
                {
                    // This header gives a different segment text for each application build.
                    switch (Constants.AppID)
                    {
                        case Constants.AppIDs.TTIJL:
                            sgmt = TtGlobal.GetMessageWithoutCode(54571);
                            break;

                        case Constants.AppIDs.TT2:
                            sgmt = TtGlobal.GetMessageWithoutCode(54594);
                            break;

                        case Constants.AppIDs.PelraLix:
                            sgmt = TtGlobal.GetMessageWithoutCode(54635);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, this, ex.ToString());
            }

            return sgmt;
        }

        /// <summary>
        /// Returns false only when the terminal is not locked. When it is locked, it asks for a
        /// layout restore unless a layout is already loading or sendReport is false, and returns
        /// true so the caller stops. An exception also returns true, which leans toward blocking
        /// the caller.
        /// </summary>
        private bool LayoutLoadingCheck(bool sendReport = true)
        {
            try
            {
                if (!Constants.IsTerminalLocked) return false;

                if (!Constants.IsLayoutLoading && sendReport)
                    ReportServicesInvokeCommands.Reference.SendReports(GeneralEvents.Reference, TTModules.RestoreLayout);

                return true;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, this, ex.ToString());
                return true;
            }
        }

        /// <summary>
        /// Method validates current qualifier code to confirm user permissions on action click method.
        /// In this method active id has been checked with current qualifier code.
        /// </summary>
        /// <param name="qualifier">Data Source</param>
        /// <param name="isentrychange">This flag is to identify if the method has being used on entry canged event</param>
        /// <param name="frmMsg">Message to display to confirm user permission for the action</param>
        /// <returns>True: qualifier code is zero or the check failed, False: Otherwise</returns>
        private bool IsCurrStatusValid(DataRow qualifier, bool isentrychange = false, string frmMsg = @"Square off")
        {
            try
            {

                var qualifierCode =
                   TtGlobal.GetIntFromString(Convert.ToString(ReportName != ReportsName.Tradebook
                       ? qualifier[TtGlobal.GetMessageWithoutCode(2213)]
                       : qualifier[TtGlobal.GetMessageWithoutCode(9614)]));

                if (qualifierCode != 0) return false;
                // During an entry change the block is silent; only a click action shows the
                // message built around frmMsg.
                if (!isentrychange)
                {
                    CustomMessageBox.CustomMessageBox.Show(TtGlobal.GetMessageWithoutCode(54700) + frmMsg + TtGlobal.GetMessageWithoutCode(1841), TtGlobal.GetMessageWithoutCode(52620),
                                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, this, ex.ToString());
                return true;
            }
        }

        /// <summary>
        /// Method is used to fill controls in each data templates
        /// </summary>
        private void UpdateRowDetailIntoGrid()
        {
            try
            {
                switch (ReportName)
                {
                    case ReportsName.OpenOrder:
                        if (gridOpenOrder.Columns[TtGlobal.GetMessageWithoutCode(12692)] != null)
                        {
                            gridOpenOrder.Columns[TtGlobal.GetMessageWithoutCode(12692)].CellTemplate = GetResource(TtGlobal.GetMessageWithoutCode(54773)) as DataTemplate;
                        }

                        if (gridOpenOrder.Columns[TtGlobal.GetMessageWithoutCode(299)] != null)
                        {
                            gridOpenOrder.Columns[TtGlobal.GetMessageWithoutCode(299)].CellTemplate = GetResource(TtGlobal.GetMessageWithoutCode(54792)) as DataTemplate;
                        }

                        // The style is applied only when the resource exists and the column is
                        // present; a missing style leaves the column's current style in place.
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
                            gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(12692)].CellTemplate = GetResource(TtGlobal.GetMessageWithoutCode(54831)) as DataTemplate;
                        }
                        break;
                    case ReportsName.AccountView:
                    case ReportsName.TickByTick:
                        // Columns are generated only once; _isPopulated guards against
                        // repopulating the grid when the column is still absent after the first
                        // attempt.
                        if (gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(24880)] == null
                            && !_isPopulated)
                        {
                            gridOrderReport.PopulateColumns();
                        }

                        if (gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(24880)] != null)
                        {
                            if (gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(24880)].Visible)
                            {
                                // An existing display template is kept, so a restored or custom
                                // template is not replaced.
                                if (gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(24880)].DisplayTemplate == null)
                                    gridOrderReport.Columns[TtGlobal.GetMessageWithoutCode(24880)].DisplayTemplate = GetResource(TtGlobal.GetMessageWithoutCode(54854)) as ControlTemplate;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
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
                var path =
                    new StringBuilder(FoldersPath.LayoutFolder).Append(ReportLayout);

                // A missing layout file is not an error; the grid simply keeps its current layout.
                if (!File.Exists(path.ToString())) return;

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

                var gridColumn = sender as GridControl;
                if (gridColumn == null)
                {
                    return;
                }

                // A saved sort-order file means the layout is rebuilt from file for the main grid;
                // otherwise the default column setup runs.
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
                        // The columns are managed first in normal mode, then managed again at the
                        // end after settings, templates and notifications are applied, so the
                        // final visibility pass runs on the fully set-up grid.
                        ManagingColumns(gridColumn, false);
                        ApplyGridSettings();
                        UpdateRowDetailIntoGrid();
                        FillNotification();
                        ManagingColumns(gridColumn);
                    }
                }

                if (gridColumn.Name == TtGlobal.GetMessageWithoutCode(29984))
                {
                    // The second grid gets its default columns, titles and widths only when no
                    // saved column-selection file exists.
                    if (!File.Exists(_strSelectedColumns))
                    {
                        var tableView = gridColumn.View as TableView;

                        ManagingColumns(gridColumn, false);

                        ManagingColumns(gridColumn); // If we mangae one time its not work properly so caling twice

                        FillTilteIntoColumn(gridColumn);

                        FillWidthWithLayout(tableView, 0);
                    }
                }
            }
            catch (Exception ex)
            {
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
        /// Keeps the expand column of the matching order-report row in step with the grid when a
        /// master row is opened. Skipped while VisiblityMaasterDetailLogic is expanding rows
        /// itself, because that code already sets the cell value.
        /// </summary>
        private void gridOrderReport_MasterRowExpanded(object sender, RowEventArgs e)
        {
            try
            {
                if (_isLoading)
                {
                    return;
                }

                var senderGrid = sender as GridControl;
                if (senderGrid == null) return;

                var primaryid =
                    Convert.ToString(senderGrid.GetCellValue(e.RowHandle, TtGlobal.GetMessageWithoutCode(8114)));
                var dr =
                    RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Select(TtGlobal.GetMessageWithoutCode(225) + primaryid + TtGlobal.GetMessageWithoutCode(273));

                // No match in the order table leaves the table untouched; only the first match is
                // updated when there are duplicates.
                if (dr.Length <= 0) return;
                dr[0].BeginEdit();
                dr[0][TtGlobal.GetMessageWithoutCode(7963)] = true;
                dr[0].EndEdit();
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55145), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Mirrors the expanded handler and also, when only one row is visible and it is a
        /// detail-bearing row, scrolls the view back to the top so the collapsed grid is not left
        /// scrolled past its only row.
        /// </summary>
        private void gridOrderReport_MasterRowCollapsed(object sender, RowEventArgs e)
        {
            try
            {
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
                        dr[0][TtGlobal.GetMessageWithoutCode(7963)] = false;
                        dr[0].EndEdit();

                    }

                    // The scroll reset only applies when one row remains visible.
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
        /// Scrolls the view's scroll viewer to the given vertical offset, 0 by default, which is
        /// the top. Nothing happens when no scroll viewer is found.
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
        /// With tagop true, rows whose detail column matches the marker text are flagged and
        /// expanded and all other rows are cleared and collapsed; with tagop false every row is
        /// cleared and collapsed. Only visible row handles 0 to VisibleRowCount - 1 are visited,
        /// and nothing happens when no rows are visible.
        /// </summary>
        private void VisiblityMaasterDetailLogic(GridControl sender, bool tagop)
        {
            try
            {
                var rows = sender.VisibleRowCount;

                if (rows <= 0) return;

                if (tagop)
                {
                    for (var i = 0; i < rows; i++)
                    {
                        var detailcol = Convert.ToString(sender.GetCellValue(i, TtGlobal.GetMessageWithoutCode(189)));
                        // A null or empty expand cell falls back to the same default text, so
                        // Convert.ToBoolean always gets a value; text that is not a boolean throws
                        // and is logged for that row only, and the loop goes on to the next row.
                        var expandcol = sender.GetCellValue(i, TtGlobal.GetMessageWithoutCode(7963)) == null ? TtGlobal.GetMessageWithoutCode(1023) : Convert.ToString(sender.GetCellValue(i, TtGlobal.GetMessageWithoutCode(7963)));

                        if (expandcol.IsEmptyOrNullString()) expandcol = TtGlobal.GetMessageWithoutCode(1023);
                        try
                        {
                            _isLoading = true;
                            if (!Convert.ToBoolean(expandcol))
                            {
                                if (detailcol == TtGlobal.GetMessageWithoutCode(218))
                                {
                                    sender.SetCellValue(i, TtGlobal.GetMessageWithoutCode(7963), true);
                                }
                            }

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
                                    // Raising this flag makes the MasterRowCollapsed handler
                                    // return early, so clearing the expand cell and collapsing the
                                    // row here does not rewrite the order table or reset the
                                    // scroll position for each row.
                                    _isGridLoading = true;
                                    sender.SetCellValue(i, TtGlobal.GetMessageWithoutCode(7963), false);
                                }

                                if (sender.IsMasterRowExpanded(i)) sender.CollapseMasterRow(i);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55398), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
                        }
                        finally
                        {
                            _isLoading = false;
                            _isGridLoading = false;
                        }

                    }
                }
                else
                {
                    // Each row has its own try/finally, so a failure on one row leaves the flag
                    // cleared for the rows after it.
                    for (var i = 0; i < rows; i++)
                    {
                        var expandcol = sender.GetCellValue(i, TtGlobal.GetMessageWithoutCode(7963)) == null ? TtGlobal.GetMessageWithoutCode(1023) : Convert.ToString(sender.GetCellValue(i, TtGlobal.GetMessageWithoutCode(7963)));

                        if (expandcol.IsEmptyOrNullString()) expandcol = TtGlobal.GetMessageWithoutCode(1023);

                        try
                        {
                            _isGridLoading = true;
                            if (Convert.ToBoolean(expandcol))
                            {
                                sender.SetCellValue(i, TtGlobal.GetMessageWithoutCode(7963), false);
                            }

                            // Rows already collapsed only need the expand cell cleared.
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
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55481), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
            }
        }


        /// <summary>
        /// Method to check the status if the order is cancelliable in the border cast.
        /// </summary>
        /// <param name="order">Order status</param>
        /// <returns>False: if the order is already deleted, cancelled or rejected, True: otherwise</returns>
        private bool CheckForCancelRequestPending(string order)
        {
            try
            {
                if (order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(1368)) ||
                    order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(450)) ||
                    order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(389)) ||
                    order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(55548)) ||
                    order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(55567)) ||
                    order.ToUpper().Equals(TtGlobal.GetMessageWithoutCode(406)))
                {
                    var e = CustomMessageBox.CustomMessageBox.Show(order + TtGlobal.GetMessageWithoutCode(55586), TtGlobal.GetMessageWithoutCode(52103),
                                                             CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                             CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                    RefreshData();
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, TtGlobal.GetMessageWithoutCode(55653), ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the order may be cancelled or modified. Calls that do not come from a
        /// click action always pass. A traded order whose track status is neither Delivered nor
        /// RMS_OrderId_Generated passes only when it is not an Advance or Normal book type.
        /// Deleted, partially traded, open and waiting-for-open orders always pass. Every other
        /// case shows the cancel or modify message, refreshes the report and returns false.
        /// </summary>
        private bool CheckForKOEligibility(OrderType orderType, DataRow dr, OrderInvoke invkType = OrderInvoke.ClickAction)
        {
            // These initial values are overwritten before they are read whenever the method gets
            // past the invocation check.
            var currsts = OrderCurrentStatus.Deleted;
            var advsts = AdvOrderType.Normal;
            var ordursts = OrderTrackStatus.Rejected;

            if (invkType != OrderInvoke.ClickAction) return true;

            currsts = FNOReportsQualifierClass.OrderStatusCls.CheckOrderCurrentStatus(Convert.ToString(dr[TtGlobal.GetMessageWithoutCode(276)]));
            advsts = FNOReportsQualifierClass.FnoBookTypeIdCls.CheckFnOBookType(dr, true);
            ordursts = OrderServicesDataTransfer.Reference.checkOrderTrackStatusCode(Convert.ToString(dr[TtGlobal.GetMessageWithoutCode(7915)]).ToUpper());

            var isTradedPending = currsts == OrderCurrentStatus.Traded
                                  && ordursts != OrderTrackStatus.Delivered
                                  && ordursts != OrderTrackStatus.RMS_OrderId_Generated;

            if (isTradedPending)
            {
                if (advsts != AdvOrderType.Advance && advsts != AdvOrderType.Normal) return true;
            }
            else if (currsts == OrderCurrentStatus.Deleted
                     || currsts == OrderCurrentStatus.PartiallyTraded
                     || currsts == OrderCurrentStatus.Open
                     || currsts == OrderCurrentStatus.WaitingForOpen)
            {
                return true;
            }

            // Order types other than Cancel and OrderModify get no message and no refresh but are
            // still refused.
            switch (orderType)
            {
                case OrderType.Cancel:
                    var e =
                        CustomMessageBox.CustomMessageBox.Show(TtGlobal.GetMessageWithoutCode(33431),
                                                         TtGlobal.GetMessageWithoutCode(52620),
                                                         CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                         CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                         CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    RefreshData();
                    break;

                case OrderType.OrderModify:
                    var e2 =
                        CustomMessageBox.CustomMessageBox.Show(TtGlobal.GetMessageWithoutCode(33733),
                                                         TtGlobal.GetMessageWithoutCode(52620),
                                                         CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                         CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                         CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    RefreshData();
                    break;
            }

            return false;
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
            // Returns null when parent is null. The cast throws when the node found is of another
            // type, and a missing node gives null.
            return parent == null ? null : (T)LogicalTreeHelper.FindLogicalNode(parent, childName);
        }

        /// <summary>
        /// Method asks the user to confirm when matching trades exist
        /// </summary>
        /// <returns>False: user declined or the check failed, True: otherwise</returns>
        private bool IsProceedConfirmed()
        {
            try
            {
                // The user is asked only when the trade book has rows matching the filter; No or
                // Cancel stops, and a failed check also returns false.
                if (ReportServicesDataTransfer.Reference.GetReportTable(ReportsName.Tradebook).Select(TtGlobal.GetMessageWithoutCode(55722)).Length != 0)
                {
                    var e = CustomMessageBox.CustomMessageBox.Show(TtGlobal.GetMessageWithoutCode(55753), Constants.AppTitle,
                                                             CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                             CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                    if (e == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || e == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, "", TtGlobal.GetMessageWithoutCode(56841) + ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Method is used to check Trigger Order edit check
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool DenyTriggerOrderEditAlert(DataRow e)
        {
            try
            {
                var scrip = ReportName != ReportsName.OrderBook
                    ? Convert.ToString(e[TtGlobal.GetMessageWithoutCode(15337)])
                    : Convert.ToString(e[TtGlobal.GetMessageWithoutCode(2004)]);

                // A missing value in either field refuses silently; a symbol with no token found
                // shows the message and refuses.
                if (Convert.ToString(e[TtGlobal.GetMessageWithoutCode(20)]).IsEmptyOrNullString() || scrip.IsEmptyOrNullString())
                {
                    return false;
                }

                if (TtGlobal.GetTokenFromSymbol(e[TtGlobal.GetMessageWithoutCode(20)].ToString(), scrip).IsEmptyOrNullString())
                {
                    CustomMessageBox.CustomMessageBox.Show(TtGlobal.GetMessageWithoutCode(33899), TtGlobal.GetMessageWithoutCode(52620), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHandler.Reference.LogWrite(GeneralEvents.Reference, "", TtGlobal.GetMessageWithoutCode(56841) + ex.Message + TtGlobal.GetMessageWithoutCode(1664) + ex.StackTrace);
                return false;
            }
        }

        #endregion Private Methods
    }

}
