/*
 * Sets up the cash report window when it loads and reworks its grids when the text of mo changes.
 * CashReportWindow_Loaded applies the shared date and layout settings first, then branches on the
 * report type from ReportsHelper.GetReportTypeIns to fill data, build a view model and configure
 * column choosers and child grids. DateTimeChanged reruns filtering for the active report: it
 * writes the text of mo into the grid's filter string, lets DynamicCreation add any missing
 * columns, clears the column filters and regroups. The methods share fields such as objGeneralVM,
 * gridOtherReports and mm, and each try block writes a caught exception to the log file instead of
 * rethrowing it.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    #region
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using DevExpress.Data.Filtering;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;

    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.TS.Equity;
    using Pelralix.TradeTiger.Tools;
    #endregion

    public partial class CashReportWindow
    {
        #region "Loaded"

        /// <summary>
        /// One-time load setup. Every step sits inside a single try, so an exception in any step
        /// skips all the setup after it for that report, and the only trace is a log entry.
        /// </summary>
        private void CashReportWindow_Loaded()
        {
            try
            {
                // The options chooser and group panel are hidden and the shared date and layout
                // settings are applied for every report type, before any report-specific branch
                // runs.
                UIElementHelper.HideOptionsChooser(true);
                UIElementHelper.HideGroupPanel(true);
                ReportsHelper.IntializeReportDateSettings(this);
                ReportsHelper.IntializeReportLayout(this);
                // The report buttons are initialised with false for retail and dealer users.
                // Institutional users get this only when advance orders are enabled or separate
                // report windows are not shown. Any other user, or an institutional user without
                // either setting, keeps the existing button settings.
                if (UserInfo.UserId == Constants.User.Retail
                    || UserInfo.UserId == Constants.User.Dealer
                    || (UserInfo.UserId == Constants.User.Institutional && (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled || !Global.UserSettings.GetInstance().ShowSeparateReportsWnd)))
                {
                    this.IntializeReportButtonSettings(false);
                }

                // Called for every report type, not only the order report, so the switch value is
                // read before any branch uses it.
                this.GetBuySellSwitchValue();
                switch (ReportsHelper.GetReportTypeIns(this))
                {
                    case ReportsName.EquityOrders:
                        // For equity orders the view model is created before the data is filled.
                        // The net position and DPSR branches do it the other way round: they fill
                        // first and build the view model afterwards.
                        objGeneralVM = ReportsHelper.InitializeNCOrderViewModel();
                        // The alert shows only when filling returned at least one row, the filter
                        // criteria list is empty and the user is retail. For example, 5 rows with
                        // no criteria for a retail user shows it, 5 rows with one criterion does
                        // not, and 0 rows never does.
                        if (ReportsHelper.FillReport(RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport).Count > 0)
                        {
                            if (ReportsHelper.GetFilterCriteria(RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport).Count == 0 && UserInfo.UserId == Constants.User.Retail)
                            {
                                General.ShowErrorAlert(ApplicationControl.soApp, General.GetLocalizedText(49393), BrushColor.Normal);
                            }
                        }

                        // The as cast gives null when objGeneralVM holds some other type, and the
                        // alert-control setup is then skipped instead of throwing.
                        NCOrderVM oNCOrderVM = objGeneralVM as NCOrderVM;
                        if (oNCOrderVM != null)
                        {
                            ReportsHelper.InitialAlertControl_Loaded(oNCOrderVM);
                        }

                        ReportsHelper.CloseReportUsingEsc(this);

                        // The status bar, the column chooser for grdPending and the footer are set
                        // up after the view model exists, because the footer call receives
                        // objGeneralVM.
                        this.IntializeStatusBarGrid();
                        this.InitializeOrderColumnChooser(grdPending);
                        FooterVisiblity.FooterVisiblityReport(this, objGeneralVM);

                        // Order status icons are switched on for retail users only.
                        if (UserInfo.UserId == Constants.User.Retail)
                        {
                            OrderReportSettings.SetShowOrderStatusIcon(gvPending);
                        }

                        break;

                    case ReportsName.EquityNetPosition:
                        // Same fill-and-alert rule as the order branch, applied to the net
                        // turnover table.
                        if (ReportsHelper.FillReport(RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetTurnOverReport).Count > 0)
                        {
                            if (ReportsHelper.GetFilterCriteria(RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetTurnOverReport).Count == 0 && UserInfo.UserId == Constants.User.Retail)
                            {
                                General.ShowErrorAlert(ApplicationControl.soApp, General.GetLocalizedText(49393), BrushColor.Normal);
                            }
                        }

                        objGeneralVM = ReportsHelper.InitializeNetPositionViewModel();
                        // CountRecords runs once the view model is built and returns at once while
                        // gridOtherReports has no nodes.
                        this.CountRecords();
                        General.TrySetText(re, General.GetLocalizedText(1023));
                        FooterVisiblity.FooterVisiblityReport(this, objGeneralVM);
                        // This overload takes the window and the report type instead of a view
                        // model, unlike the order branch.
                        ReportsHelper.InitialAlertControl_Loaded(this, ReportsHelper.GetReportTypeIns(this), null);
                        this.IntializeChildGrid_Loaded();
                        this.OrderReportColumnChooserOption();
                        break;
                    case ReportsName.EquityDPSR:
                        // Same fill-and-alert rule, applied to the DPSR table; the DPSR column
                        // chooser is used instead of the general option menu.
                        if (ReportsHelper.FillReport(RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport).Count > 0)
                        {
                            if (ReportsHelper.GetFilterCriteria(RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport).Count == 0 && UserInfo.UserId == Constants.User.Retail)
                            {
                                General.ShowErrorAlert(ApplicationControl.soApp, General.GetLocalizedText(49393), BrushColor.Normal);
                            }
                        }

                        objGeneralVM = ReportsHelper.InitializeDPSRViewModel();
                        this.CountRecords();
                        General.TrySetText(re, General.GetLocalizedText(1023));
                        FooterVisiblity.FooterVisiblityReport(this, objGeneralVM);
                        ReportsHelper.InitialAlertControl_Loaded(this, ReportsHelper.GetReportTypeIns(this), null);

                        this.IntializeChildGrid_Loaded();
                        this.InitializeOrderColumnChooserDPSR();
                        break;
                    case ReportsName.EquityIntraday:
                        // No view model is built in this branch, so objGeneralVM keeps whatever
                        // value it already had.
                        if (ReportsHelper.FillReport(RequestUtilityNew.ObjRequestUtilityNew.oNCIntradayLimit.dtIntradayLimit).Count > 0)
                        {
                            if (ReportsHelper.GetFilterCriteria(RequestUtilityNew.ObjRequestUtilityNew.oNCIntradayLimit.dtIntradayLimit).Count == 0 && UserInfo.UserId == Constants.User.Retail)
                            {
                                General.ShowErrorAlert(ApplicationControl.soApp, General.GetLocalizedText(49393), BrushColor.Normal);
                            }
                        }

                        this.IntializeChildGrid_Loaded();
                        this.InitializeOrderColumnChooserInterDay();
                        break;

                    case ReportsName.EquityTradeBook:
                        // The trade book branch does no fill-and-alert check here and leaves all
                        // of its setup to InitializeTradeBookReport.
                        this.InitializeTradeBookReport();
                        this.IntializeStatusBarGrid();
                        break;
                    case ReportsName.EquityQuickTrades:
                        // ph and pi each receive the exchange time adjusted by 1, and each grid
                        // date is then read back from the control that was just set.
                        // Constants.ExchangeTime is passed by ref, so the helper is able to write
                        // to the shared value.
                        ReportsHelper.SetDateEditsValue(ph, new DateTime?(ReportsHelper.GetExchangeTimewithadjust(ref Constants.ExchangeTime, 1)));
                        ReportsHelper.SetGridControlDate(ph, ReportsHelper.GetDateEditsValue(ph));
                        ReportsHelper.SetDateEditsValue(pi, new DateTime?(ReportsHelper.GetExchangeTimewithadjust(ref Constants.ExchangeTime, 1)));
                        ReportsHelper.SetGridControlDate(pi, ReportsHelper.GetDateEditsValue(pi));
                        this.InitializeOrderColumnChooserQuickTrade();
                        break;
                    case ReportsName.CommodityQuickTrade:
                        // For commodity trades the maximum of ph and pi is set to the current
                        // exchange time before the value is set to the time adjusted by -5. The
                        // limit is therefore already in place when that earlier value is applied.
                        ReportsHelper.SetDateEditsMaxValue(ph, new DateTime?(Constants.ExchangeTime));
                        ReportsHelper.SetDateEditsValue(ph, new DateTime?(ReportsHelper.GetExchangeTimewithadjust(ref Constants.ExchangeTime, -5)));
                        ReportsHelper.SetGridControlDate(ph, ReportsHelper.GetDateEditsValue(ph));
                        ReportsHelper.SetDateEditsMaxValue(pi, new DateTime?(Constants.ExchangeTime));
                        ReportsHelper.SetDateEditsValue(pi, new DateTime?(ReportsHelper.GetExchangeTimewithadjust(ref Constants.ExchangeTime, -5)));
                        ReportsHelper.SetGridControlDate(pi, ReportsHelper.GetDateEditsEditValue(pi));
                        this.InitializeOrderColumnChooserForCommodityTrade();
                        break;
                    case ReportsName.EquityUnsettledPos:
                        // Same fill-and-alert rule, applied to the unsettled position table. The
                        // cash unsettled child grid is initialised last, after the column chooser.
                        if (ReportsHelper.FillReport(RequestUtilityNew.ObjRequestUtilityNew.oUnsettledPos.dtUnSettledPos).Count > 0)
                        {
                            if (ReportsHelper.GetFilterCriteria(RequestUtilityNew.ObjRequestUtilityNew.oUnsettledPos.dtUnSettledPos).Count == 0 && UserInfo.UserId == Constants.User.Retail)
                            {
                                General.ShowErrorAlert(ApplicationControl.soApp, General.GetLocalizedText(49393), BrushColor.Normal);
                            }
                        }

                        this.IntializeChildGrid_Loaded();
                        this.InitializeOrderColumnChooserUnSettledPos();
                        ReportsHelper.InitializeCashUnSettledChildGrid(gridOtherReports);

                        break;
                    case ReportsName.EquityBondsQuickTrade:
                        // The bond branches do no fill or alert check. They only set up the child
                        // grid and their own column chooser.
                        this.IntializeChildGrid_Loaded();
                        this.InitializeOrderColumnChooserForEquityBondTrade();
                        break;
                    case ReportsName.EquityBondsNetPosition:
                        this.IntializeChildGrid_Loaded();
                        this.InitializeOrderColumnChooserForEquityBondNetPosition();
                        break;
                    case ReportsName.EquityPledge:
                        // Retail users get the pool report only while Constants.IsNewDpToPledge is
                        // set. Every other user, and retail users when the flag is off, get the
                        // standard pledge grid.
                        if (UserInfo.UserId == Constants.User.Retail && Constants.IsNewDpToPledge)
                        {
                            InitializePledgePoolReport(true);
                        }
                        else
                        {
                            this.IntializeChildGrid_Loaded();
                            this.InitializeEquityPledgeGrid();
                        }

                        break;

                    // Report types not listed get only the shared setup above.
                    default:
                        break;
                }
            }
            catch (Exception err)
            {
                General.ShowErrorInLogFile(GeneralEvents.Reference, General.GetLocalizedText(65019), LogReport.SetLogInformation(err.Message, General.GetLocalizedText(1664), err.StackTrace));
            }
        }
        #endregion

        #region "Common Methods:Filter,SyncFilter,FillGrid"

        /// <summary>
        /// Reapplies filtering for the active report. When mo is null or its text is empty, nothing
        /// happens and the grids keep their current state.
        /// </summary>
        private void DateTimeChanged()
        {
            try
            {
                if (mo != null)
                {
                    if (General.IsNotEmpty(General.GetText(mo)))
                    {
                        switch (ReportsHelper.GetReportTypeIns(this))
                        {
                            case ReportsName.EquityOrders:
                                // Order flow: the text of mo becomes the filter string of
                                // grdPending, and DynamicCreation then adds missing columns. Next,
                                // all column filter criteria are cleared and column filtering is
                                // turned off, and only then are the filter editors, dynamic
                                // representation and grouping restored.
                                General.TrySetGridFilterString(grdPending, General.GetText(mo));
                                this.DynamicCreation();
                                General.TrySetFilterCriteria(grdPending, null);
                                General.TrySetAllowColumnFiltering(grdPending, false);
                                General.TrySetClearFilterCritreria(grdPending);
                                this.ReplaceColumnFilterEditor();
                                this.DynamicRep(grdPending, true);
                                // The switch is read again here. Buy/sell filtering runs only when
                                // TryGetIsChecked on chkOrderGroup returns exactly true.
                                this.GetBuySellSwitchValue();
                                if (General.TryGetIsChecked(chkOrderGroup) == true)
                                {
                                    this.FilterBasedOnBuySell();
                                }

                                this.OrderReportGroupby(grdPending);
                                this.IntializeStatusBarGrid();
                                break;

                            case ReportsName.EquityPledge:
                            case ReportsName.PledgePoolAccounts:
                                // Pledge and pledge pool share the clearing and best-fit steps.
                                // Only the fill method depends on the report type, and totals are
                                // refreshed after the refill.
                                General.TrySetAllowColumnFiltering(gridEMFDetails, false);
                                General.TrySetFilterCriteria(gridEMFDetails, null);
                                General.TrySetClearFilterCritreria(gridEMFDetails);
                                General.TryBestFitColumns(General.GetView(gridEMFDetails));
                                if (ReportsHelper.GetReportTypeIns(this) == ReportsName.PledgePoolAccounts)
                                {
                                    this.FillPledgePoolGrid(gridEMFDetails, true);
                                }
                                else
                                {
                                    this.FillPledgeGrid(gridEMFDetails, true);
                                }

                                this.RefreshPledgeTotals();
                                this.IntializeChildGrid_Loaded();
                                break;

                            default:
                                // For net position with keep-filter enabled, the current criteria
                                // are saved before clearing and set back afterwards, so the user's
                                // column filter survives the refresh. Every other report in this
                                // branch loses its column filter.
                                CriteriaOperator oCriteria = null;
                                if (ReportsHelper.GetReportTypeIns(this) == ReportsName.EquityNetPosition && ReportsHelper.IsKeepFilterEnabled())
                                {
                                    oCriteria = General.TryGetFilterCriteria(gridOtherReports);
                                }

                                General.TrySetAllowColumnFiltering(gridOtherReports, false);
                                General.TrySetGridFilterString(gridOtherReports, General.GetText(mo));
                                this.DynamicCreation();
                                // AddDPSRColumn returns at once unless the report is DPSR, so it
                                // can be called for every report that reaches this branch.
                                this.AddDPSRColumn();
                                General.TrySetFilterCriteria(gridOtherReports, null);
                                General.TrySetClearFilterCritreria(gridOtherReports);
                                if (oCriteria != null)
                                {
                                    General.TrySetFilterCriteria(gridOtherReports, oCriteria);
                                    this.ReplaceColumnFilterEditor();
                                    oCriteria = null;
                                }

                                // Best fit, dynamic representation and grouping run after any
                                // saved criteria are back in place.
                                General.TryBestFitColumns(General.GetView(gridOtherReports));
                                this.DynamicRep(gridOtherReports, true);
                                this.OrderReportGroupby(gridOtherReports);
                                if (ReportsHelper.GetReportTypeIns(this) == ReportsName.EquityDPSR)
                                {
                                    // For DPSR, a column with the header GetLocalizedText(2661) is
                                    // added hidden, and the DPSR columns are initialised, only
                                    // when no column has that header yet. The second check then
                                    // finds the column and sets its cell template. TryFindResource
                                    // gives null when the resource is missing, so the template
                                    // becomes null.
                                    if (General.GetColumn(General.GetColumns(gridOtherReports), General.GetLocalizedText(2661)) == null)
                                    {
                                        GridColumnCollection oCollection = General.GetColumns(gridOtherReports);
                                        GridColumn oColumn = General.GetColumnDetails();
                                        General.TrySetHeader(oColumn, General.GetLocalizedText(2661));
                                        General.AddColumn(oCollection, oColumn);
                                        General.GetColumn(General.GetColumns(gridOtherReports), General.GetLocalizedText(2661)).Visible = false;
                                        this.InitializeDPSRColumns();
                                    }

                                    if (General.GetColumn(General.GetColumns(gridOtherReports), General.GetLocalizedText(2661)) != null)
                                    {
                                        General.TrySetCellTemplate(General.GetColumn(General.GetColumns(gridOtherReports), General.GetLocalizedText(2661)), this.TryFindResource(General.GetLocalizedText(49505)) as DataTemplate);
                                    }
                                }

                                this.IntializeChildGrid_Loaded();
                                break;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                General.ShowErrorInLogFile(GeneralEvents.Reference, General.GetLocalizedText(65102), LogReport.SetLogInformation(err.Message, General.GetLocalizedText(1664), err.StackTrace));
            }
        }

        /// <summary>
        /// Adds a visible column, 90 wide at visible index 9, for DPSR reports. The header check
        /// means repeated calls from DateTimeChanged add it only once.
        /// </summary>
        private void AddDPSRColumn()
        {
            if (ReportsHelper.GetReportTypeIns(this) == ReportsName.EquityDPSR)
            {
                try
                {
                    if (General.GetColumn(General.GetColumns(gridOtherReports), General.GetLocalizedText(65177)) == null)
                    {
                        GridColumn oColumn = General.GetColumnDetails();
                        General.TrySetHeader(oColumn, General.GetLocalizedText(65177));
                        General.TrySetFieldName(oColumn, General.GetLocalizedText(65190));
                        oColumn.Width = 90;
                        oColumn.VisibleIndex = 9;
                        oColumn.Visible = true;
                        General.AddColumn(General.GetColumns(gridOtherReports), oColumn);
                    }
                }
                catch (Exception err)
                {
                    General.ShowErrorInLogFile(GeneralEvents.Reference, General.GetLocalizedText(65205), LogReport.SetLogInformation(err.Message, General.GetLocalizedText(1664), err.StackTrace));
                }
            }
        }

        /// <summary>
        /// Adds a header-only column for each name that CommonReportHelper lists for this report
        /// type and that the grid from GetGridName does not already have. Nothing changes when the
        /// list is empty or no grid is returned.
        /// </summary>
        private void DynamicCreation()
        {
            bool blnDynamicRep = false;
            try
            {
                var lstColumn = CommonReportHelper.GetColumns(ApplicationControl.soApp, ReportsHelper.GetReportTypeIns(this));
                if (lstColumn.Length != 0)
                {
                    GridControl oControl = this.GetGridName();
                    if (oControl != null)
                    {
                        for (int dynamicCulumn = 0; dynamicCulumn < lstColumn.Length; dynamicCulumn++)
                        {
                            // Headers are compared after ToUpper, so case is ignored, and columns
                            // with a null header are skipped in the check. For example, names [A,
                            // b] against an existing header "B" add only A.
                            if (!oControl.Columns.Any(X => X.Header != null && X.Header.ToString().ToUpper() == lstColumn[dynamicCulumn].ToUpper()))
                            {
                                GridColumnCollection oCollection = General.GetColumns(oControl);
                                GridColumn oColumn = General.GetColumnDetails();
                                General.TrySetHeader(oColumn, lstColumn[dynamicCulumn]);
                                General.AddColumn(oCollection, oColumn);
                                blnDynamicRep = true;
                            }
                        }
                        // The group-by filter detail is set from the text of mo only when at least
                        // one column was added.
                        if (blnDynamicRep)
                        {
                            ReportsHelper.SetControlGroupByFilterDetail(oControl, General.GetText(mo));
                        }
                    }
                }
            }
            catch (Exception err)
            {
                General.ShowErrorInLogFile(GeneralEvents.Reference, General.GetLocalizedText(65290), LogReport.SetLogInformation(err.Message, General.GetLocalizedText(1664), err.StackTrace));
            }
            finally
            {
                blnDynamicRep = false;
            }
        }

        /// <summary>
        /// Applies the order-status filter from mz once and then empties mz, so a second call does
        /// nothing until mz is set again. A null or empty mz does nothing.
        /// </summary>
        private void SerachColumnName()
        {
            try
            {
                if (!string.IsNullOrEmpty(mz))
                {
                    ReportsHelper.FilterBasedOnOrderStatus(this, mz);
                    mz = string.Empty;
                }
            }
            catch (Exception err)
            {
                General.ShowErrorInLogFile(GeneralEvents.Reference, General.GetLocalizedText(65369), LogReport.SetLogInformation(err.Message, General.GetLocalizedText(1664), err.StackTrace));
            }
        }

        /// <summary>
        /// The filter string comes from the text of mp and is set first. SyncFilter with true,
        /// grouping and CascadeAsPerRecords then run in that order, all on the grid passed in.
        /// </summary>
        private void FilterQuery(GridControl oGrid)
        {
            try
            {
                General.TrySetGridFilterString(oGrid, General.GetText(mp));
                this.SyncFilter(oGrid, true);
                this.OrderReportGroupby(oGrid);
                this.CascadeAsPerRecords(oGrid);
            }
            catch (Exception err)
            {
                General.ShowErrorInLogFile(GeneralEvents.Reference, General.GetLocalizedText(49676), LogReport.SetLogInformation(err.Message, General.GetLocalizedText(1664), err.StackTrace));
            }
        }

        /// <summary>
        /// Does nothing while objGeneralVM is null, which is the case when no load branch has
        /// assigned it.
        /// </summary>
        private void FillGrid()
        {
            if (objGeneralVM != null)
            {
                General.TrySetFilterCriteria(objGeneralVM, 0);
            }
        }

        /// <summary>
        /// Writes a value from the focused row of gridOtherReports into rf. Nothing is written when
        /// the grid has no nodes.
        /// </summary>
        private void CountRecords()
        {
            try
            {
                if (General.GetNodeCount(gridOtherReports) <= 0)
                {
                    return;
                }

                // For any report with no focused row (a handle below zero), rf gets the text
                // GetLocalizedText(65452). A net position report with more than one visible column
                // gets the same text.
                if (General.GetFocusedRowHandle(this.gvOtherReports) < 0 || General.GetCount(General.GetVisibleColumns(gridOtherReports)) > 1 && ReportsHelper.GetReportTypeIns(this) == ReportsName.EquityNetPosition)
                {
                    General.TrySetText(rf, General.GetLocalizedText(65452));
                    return;
                }

                // For DPSR the focused row's cell in the field GetLocalizedText(2004) is shown, or
                // the GetLocalizedText(65452) text when that cell is null.
                if (ReportsHelper.GetReportTypeIns(this) == ReportsName.EquityDPSR)
                {
                    General.TrySetText(rf, General.GetCellValue(gridOtherReports, General.GetFocusedRowHandle(this.gvOtherReports), General.GetLocalizedText(2004)) == null ? General.GetLocalizedText(65452) : General.GetText(General.GetCellValue(gridOtherReports, General.GetFocusedRowHandle(this.gvOtherReports), General.GetLocalizedText(2004))));
                }
                else if (ReportsHelper.GetReportTypeIns(this) == ReportsName.EquityNetPosition)
                {
                    // For net position with exactly one visible column, the shown value is read
                    // from the first selected row handle. Report types other than DPSR and net
                    // position write nothing to rf.
                    if (General.GetCount(General.GetVisibleColumns(gridOtherReports)) == 1)
                    {
                        General.TrySetText(rf, General.GetCellValue(gridOtherReports, General.GetFocusedRowHandle(this.gvOtherReports), General.GetLocalizedText(15337)) == null ? General.GetLocalizedText(65452) : General.GetText(General.GetCellValue(gridOtherReports, General.GetSelectedRowHandles(gridOtherReports)[0], General.GetLocalizedText(15337))));
                    }
                    else
                    {
                        General.TrySetText(rf, General.GetCellValue(gridOtherReports, General.GetFocusedRowHandle(this.gvOtherReports), General.GetLocalizedText(15337)) == null ? General.GetLocalizedText(65452) : General.GetText(General.GetCellValue(gridOtherReports, General.GetFocusedRowHandle(this.gvOtherReports), General.GetLocalizedText(15337))));
                    }
                }
            }
            catch (Exception err)
            {
                General.ShowErrorInLogFile(GeneralEvents.Reference, General.GetLocalizedText(65473), LogReport.SetLogInformation(err.Message, General.GetLocalizedText(1664), err.StackTrace));
            }
        }

        /// <summary>
        /// Rebuilds the menu items of gvOtherReports from scratch. Clearing first means repeated
        /// calls do not stack duplicate items, and the order of the calls below is the order of the
        /// menu.
        /// </summary>
        private void OrderReportColumnChooserOption()
        {
            try
            {
                General.CollectionClear(General.GetViewItems(this.gvOtherReports));
                // Each item is created into mm, named, given its own ReportOptions value and wired
                // to the shared btnItemClick_Click handler. mm is therefore left holding the last
                // item created.
                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(65536));
                General.SetItemsource(mm, ReportOptions.Refresh);
                // Only some items get shortcuts: Alt+S, Alt+R, Alt+A, Alt+W, Alt+V and Alt+G. The
                // ShowAll, HideAll, ShowCriteria, Show, Hide and Copy items have none.
                General.SetBarButtonItemShortcuts(mm, General.GetKeyGesture(Key.S, ModifierKeys.Alt));
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(65565));
                General.SetItemsource(mm, ReportOptions.ShowAll);
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(65594));
                General.SetItemsource(mm, ReportOptions.RestoreLayout);
                General.SetBarButtonItemShortcuts(mm, General.GetKeyGesture(Key.R, ModifierKeys.Alt));
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(65633));
                General.SetItemsource(mm, ReportOptions.HideAll);
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(65672));
                General.SetItemsource(mm, ReportOptions.CustomFilter);
                General.SetBarButtonItemShortcuts(mm, General.GetKeyGesture(Key.A, ModifierKeys.Alt));
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(65705));
                General.SetItemsource(mm, ReportOptions.ShowCriteria);
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(49833));
                General.SetItemsource(mm, ReportOptions.Show);
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(65738));
                General.SetItemsource(mm, ReportOptions.Hide);
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(49903));
                General.SetItemsource(mm, ReportOptions.Printer);
                General.SetBarButtonItemShortcuts(mm, General.GetKeyGesture(Key.W, ModifierKeys.Alt));
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(49942));
                General.SetItemsource(mm, ReportOptions.PrintPreview);
                General.SetBarButtonItemShortcuts(mm, General.GetKeyGesture(Key.V, ModifierKeys.Alt));
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                // The column chooser item is the only one given a control property name. Its label
                // depends on the DynamicRep user setting.
                mm = General.GetNewBarButtonItem();
                General.SetControlPropertyName(mm, General.GetLocalizedText(49965));
                if (Global.UserSettings.GetInstance().DynamicRep == true)
                {
                    General.SetBarButtonName(mm, General.GetLocalizedText(50007));
                }
                else
                {
                    General.SetBarButtonName(mm, General.GetLocalizedText(49986));
                }

                General.SetItemsource(mm, ReportOptions.ColumnChooser);
                General.SetBarButtonItemShortcuts(mm, General.GetKeyGesture(Key.G, ModifierKeys.Alt));
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);

                // A separator sets the Copy item apart from the rest of the menu.
                BarItemLinkSeparator oLinkSeparator = General.GetBarItemLinkSeparator();
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), oLinkSeparator);

                mm = General.GetNewBarButtonItem();
                General.SetBarButtonName(mm, General.GetLocalizedText(50030));
                General.SetItemsource(mm, ReportOptions.Copy);
                General.AddItemClickEventHandler(mm, this.btnItemClick_Click);
                General.AddViewItems(General.GetViewItems(this.gvOtherReports), mm);
            }
            catch (Exception err)
            {
                // A failure while building the menu is only logged, so the items added before the
                // failure stay in the menu.
                General.ShowErrorInLogFile(GeneralEvents.Reference, General.GetLocalizedText(50059), LogReport.SetLogInformation(err.Message, General.GetLocalizedText(1664), err.StackTrace));
            }
        }
        #endregion
    }
}
