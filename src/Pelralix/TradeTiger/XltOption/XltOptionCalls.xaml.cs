/*
 * Hosts a grid of option calls in one of two modes, chosen by the constructor's type string. The
 * performance view filters calls by a date range and other selections. The module tab loads calls
 * at once and shows strategy controls. The view model becomes the DataContext. In performance mode
 * its OnFilterChanged event turns the Show button on or off by comparing the current selections
 * with the filter that btnShow_Click last applied. Row and menu handlers pass the current call,
 * and the visible rows gathered by getcontent, to XltOptBusinessObjects.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Text;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using static Pelralix.TradeTiger.Global.Utility;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// Interaction logic for XltOptionCalls.xaml
    /// </summary>
    public partial class XltOptionCalls : UserControl
    {      
        /// <summary>
        /// Set by the constructor to a performance or module-tab view model, and used as the
        /// DataContext.
        /// </summary>
        XltOptionVM objVM;
        /// <summary>
        /// Filter text built from the combo-box Tag names in btnShow_Click.
        /// DashboardHyperlink_Click fills in a default and rewrites it in place, so its
        /// replacements carry over into later clicks until Show rebuilds it.
        /// </summary>
        private string InstrumentNamesBackup;
        /// <summary>
        /// Together with toDateBackup, holds the range last sent to the server. Both start at
        /// default(DateTime), so the first Show with a real range always sends a request.
        /// </summary>
        private DateTime fromDateBackup;
        private DateTime toDateBackup;
       
        /// <summary>
        /// Only "Performance Calls" and XltOptionVM.MODULE_TAB_HEADER create a view model; every
        /// later member dereferences objVM.
        /// </summary>
        public XltOptionCalls(string pType)
        {
            InitializeComponent();
            
            // Only this branch subscribes to OnFilterChanged, shows the summary and detail panels
            // and collapses the Update Call menu.
            if (pType == "Performance Calls")
            {
                objVM = new XltOptCallPerformanceVM(null);
                objVM.OnFilterChanged += OnFilterChanged;
                grdSummary.Visibility = Visibility.Visible;
                myBorder1.Visibility = Visibility.Visible;
                detailBorder.Visibility = Visibility.Visible;
                dateInitiatedBy.Header = "Performance";
                colPerformance.Visible = true;
                mnuUpdateCall.Visibility = Visibility.Collapsed;
                objVM.windowtype = pType;
                detailPerformanceIndicator.Visible = false;
            }
            else if (pType == XltOptionVM.MODULE_TAB_HEADER)
            {
                // Calls are loaded here before windowtype is assigned, so LoadCalls runs without
                // this control's window type set.
                objVM=new XltOptionVM(true);
                dateInitiatedBy.Header = "Active Since";
                lblStrategy.Visibility = System.Windows.Visibility.Visible;
                cmbStrategyType.Visibility = System.Windows.Visibility.Visible;
                mnuChangeStrategy.Visibility = System.Windows.Visibility.Visible;
                // A MaxWidth of zero collapses column1 entirely in module-tab mode.
                column1.MaxWidth = 0;
                objVM.LoadCalls(null, 0);
                objVM.windowtype = pType;
                detailPerformanceIndicator.Visible = true;
            }

            // The Add to Position Sheet menu appears only for users with PortfolioToPositionSheet
            // access.
            if (UserInfo.HasModuleAccess(Constants.eAccessModule.PortfolioToPositionSheet))
            {
                mnuAddtoPositionSheet.Visibility = Visibility.Visible;
            }
            else
            {
                mnuAddtoPositionSheet.Visibility = Visibility.Collapsed;
            }
            objVM.LoadInitiatedBy();
            this.DataContext = objVM;
            // The To date starts equal to the From date, and the From picker is capped at that
            // day, so the first range covers a single day.
            dtpToDate.EditValue = dtpFromDate.EditValue;
            dtpFromDate.MaxValue = dtpToDate.DateTime.Date;
        }


        /// <summary>
        /// Enables Show only while the selections differ from the last applied filter. It does
        /// nothing before the first Show, because activeFilter is null, and nothing in module-tab
        /// mode.
        /// </summary>
        private void OnFilterChanged()
        {
            try
            {
                if (objVM.activeFilter != null)
                {
                    if (objVM.windowtype == "Performance Calls")
                    {
                        // For example, if the applied status is 2 and the user picks 3, Show is
                        // enabled; picking 2 again disables it.
                        if (objVM.activeFilter.FromDate != objVM.FromDate
                            || objVM.activeFilter.ToDate != objVM.ToDate
                            || objVM.activeFilter.InitiatedBy != objVM.SelectedInitiatedBy
                            || objVM.activeFilter.AssetID != objVM.SelectedAsset.AssetID
                            || objVM.activeFilter.StatusID != objVM.SelectedCallStatus.Id
                            || objVM.activeFilter.StrategyID != objVM.SelectedStrategyType.Id)
                        {
                            btnShow.IsEnabled = true;
                        }
                        else
                        {
                            btnShow.IsEnabled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(Constants.GENERAL_ERROR_MSG, ex);
            }
        }

        /// <summary>
        /// Builds the grid filter from the selections. In performance mode it also reloads calls,
        /// adds the date range, asks the server for data when the range changed, and records the
        /// applied filter.
        /// </summary>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                StringBuilder whereclause = new StringBuilder();
                StringBuilder sTemp = new StringBuilder();

                // Default selections (Id 0, AssetID 0, "ALL") add no terms, so with every
                // selection at its default both strings stay empty and the grid filter is cleared.
                if (objVM.SelectedStrategyType.Id > 0 || objVM.SelectedCallStatus.Id > 0 || objVM.SelectedAsset.AssetID > 0 || objVM.SelectedInitiatedBy != "ALL" )
                {
                    // Terms are joined with " and " only after the first. For example, strategy 3,
                    // status 0, asset 7 and ALL give " tranrefno = '3' and  InstruTypeAssetId =
                    // '7'".
                    whereclause.Append((objVM.SelectedStrategyType.Id > 0 ? ((whereclause.Length > 0 ? " and " : "") + " tranrefno = '" + objVM.SelectedStrategyType.Id + "'") : ""));
                    whereclause.Append((objVM.SelectedCallStatus.Id > 0 ? ((whereclause.Length > 0 ? " and " : "") + " StatusID = '" + objVM.SelectedCallStatus.Id + "'") : ""));
                    whereclause.Append((objVM.SelectedAsset.AssetID > 0 ? ((whereclause.Length > 0 ? " and " : "") + " InstruTypeAssetId = '" + objVM.SelectedAsset.AssetID + "'") : ""));
                    whereclause.Append((objVM.SelectedInitiatedBy != "ALL" ? ((whereclause.Length > 0 ? " and " : "") + " CalledBy = '" + objVM.SelectedInitiatedBy + "'") : ""));

                    // The same conditions, but each left-hand name comes from a combo box Tag. A
                    // null Tag adds an empty name, which leaves just " = '...'".
                    sTemp.Append((objVM.SelectedStrategyType.Id > 0 ? ((sTemp.Length > 0 ? " and " : "") + cboXltOptInstruments.Tag?.ToString() + " = '" + objVM.SelectedStrategyType.Id + "'") : ""));
                    sTemp.Append((objVM.SelectedCallStatus.Id > 0 ? ((sTemp.Length > 0 ? " and " : "") + cmbStrategyType.Tag?.ToString() + " = '" + objVM.SelectedCallStatus.Id + "'") : ""));
                    sTemp.Append((objVM.SelectedAsset.AssetID > 0 ? ((sTemp.Length > 0 ? " and " : "") + cboResearchAnalyst.Tag?.ToString() + " = '" + objVM.SelectedAsset.AssetID + "'") : ""));
                    sTemp.Append((objVM.SelectedInitiatedBy != "ALL" ? ((sTemp.Length > 0 ? " and " : "") + cboBranch.Tag?.ToString() + " = '" + objVM.SelectedInitiatedBy + "'") : ""));
                }

                grdDetail.FilterString = whereclause.ToString();
                InstrumentNamesBackup = sTemp.ToString();

                if (objVM.windowtype == "Performance Calls")
                {
                    ((XltOptCallPerformanceVM)objVM).LoadPerformanceCalls();
                    // A null result returns before the date range and activeFilter are applied, so
                    // the previous filter snapshot stays. The finally block still disables Show.
                    if (objVM.XltOptCalls == null)
                    {
                        return;
                    }
                
                    // The end bound of 23:59:59 on ToDate makes the Between range include the
                    // whole final day, not just its midnight.
                    whereclause.Append((whereclause.Length > 0 ? " and " : "") + " InitiatedDateTime  Between '" + objVM.FromDate.ToString("dd-MMM-yyyy") + "'");
                    whereclause.Append(" and '" + objVM.ToDate.ToString("dd-MMM-yyyy 23:59:59") + "'");

                    grdDetail.FilterString = whereclause.ToString();

                    // A server request is sent only when the From or To date differs from the last
                    // range sent. Changes to the other selections only refilter the grid.
                    if (fromDateBackup != objVM.FromDate || toDateBackup != objVM.ToDate)
                    {
                        String Message = string.Empty;
                        Message = "<pFilter=" + eMessage.QuotedPre + "<pFromDate=" + objVM.FromDate.ToString("dd-MMM-yyyy") + "</pFromDate><pToDate=" + objVM.ToDate.ToString("dd-MMM-yyyy");

                        XltOptBusinessObjects.Reference.RequestforXltOption(false, Constants.TradeRequestTranCode.TRT_Xlt_Performance_Calls_Filtered, Message);
                        fromDateBackup = objVM.FromDate;
                        toDateBackup = objVM.ToDate;
                    }

                    // Snapshot that OnFilterChanged compares against. It is set only after a
                    // successful reload.
                    objVM.activeFilter = new XltOptPerfFileter()
                    {
                        FromDate = objVM.FromDate,
                        ToDate = objVM.ToDate,
                        InitiatedBy = objVM.SelectedInitiatedBy,                        
                        StatusID = objVM.SelectedCallStatus.Id,
                        StrategyID = objVM.SelectedStrategyType.Id,                      
                        AssetID = objVM.SelectedAsset.AssetID
                    };
                    
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Show click triggered exception.", ex);
            }
            finally
            {
                // This also runs after an exception or the early return, so in performance mode
                // Show always ends disabled.
                if (objVM.windowtype == "Performance Calls")
                {
                    btnShow.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Filters only column-header menus; every other menu type is shown unchanged.
        /// </summary>
        private void gvDetail_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (e.MenuType != GridMenuType.Column)
                {
                    return;
                }

                for (int i = 0; i < e.Customizations.Count; i++)
                {
                    // An item stays visible only if its content text appears in
                    // XltOptBusinessObjects.visibleMenus.
                    e.Customizations[i].Visible = XltOptBusinessObjects.visibleMenus.Contains(e.Customizations[i].Content.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Grid menu display triggered exception.", ex);
            }
        }

        /// <summary>
        /// Sends the visible rows and a label built from InstrumentNamesBackup to the dashboard,
        /// together with the current row's CallId.
        /// </summary>
        private void DashboardHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ObservableCollectionEx<XltOptCall> refresh = new ObservableCollectionEx<XltOptCall>();
                XltOptCall objXXlt = grdDetail.CurrentItem as XltOptCall;
                refresh = getcontent();
                if (refresh != null)
                {                   
                    // With no filter terms from Show, the fixed "Very Special Call" label is used.
                    if (InstrumentNamesBackup == null || InstrumentNamesBackup == "")
                    {
                        InstrumentNamesBackup = "Very Special Call";
                    }
                    // Removes the AssetID and TabType enum names and every single quote, and
                    // replaces the StatusID name with XLTOPTIONPENDING.
                    InstrumentNamesBackup = InstrumentNamesBackup.Replace(Constants.XLT_Refreshmethods.AssetID.ToString(), "").Replace(Constants.XLT_Refreshmethods.TabType.ToString(), "").Replace("'", "").Replace(Constants.XLT_Refreshmethods.StatusID.ToString(), Constants.XLTOPTIONPENDING);
                    // Without a current row nothing is sent, although the label has already been
                    // rewritten.
                    if (objXXlt != null)
                    {
                        XltOptBusinessObjects.Reference.SendDataToShowDashboard(refresh, InstrumentNamesBackup, objXXlt.CallId);

                    }
                }
                else
                {
                    // A null list means getcontent failed while reading rows. An empty but
                    // non-null list still goes on to the send step.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(StaticStrings.eMessageStatus.EmptyDashboardMessage, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Dashboard link click triggered exception.", ex);
            }
        }

        /// <summary>
        /// Opens the pop-up for the current row with all visible rows. If getcontent failed, the
        /// rows passed are null.
        /// </summary>
        private void mnuPopUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ObservableCollectionEx<XltOptCall> refresh = new ObservableCollectionEx<XltOptCall>();
                refresh = getcontent();
                XltOptCall objXXlt = grdDetail.CurrentItem as XltOptCall;
                if (objXXlt != null)
                {
                    XltOptBusinessObjects.Reference.SendDataToShowPopUp(refresh, objXXlt.CallId);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Pop-up mouse double click triggered exception.", ex);
            }

        }

        /// <summary>
        /// Opens the chart for a double-clicked call, but only while the call is under watch or
        /// pending.
        /// </summary>
        private void grdDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only hits with a non-negative row handle are handled; any other hit returns
                // without action.
                if (gridView1.CalcHitInfo(e.OriginalSource as DependencyObject).RowHandle >= 0)
                {
                    // Calls in any other status, or no selected call, get the invalid-action
                    // warning instead of a chart.
                    if (objVM.SelectedCall != null && (objVM.SelectedCall.DetailCallStatus == Constants.XLTOPTIONUNDERWATCH || objVM.SelectedCall.DetailCallStatus == Constants.XLTOPTIONPENDING))
                    {
                        XltOptBusinessObjects.Reference.ShowChart(objVM.SelectedCall.CallId, objVM.windowtype);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(StaticStrings.eMessageStatus.InvalidActionMessage, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }

                }
                return;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Grid double click triggered exception.", ex);
            }
        }
        
        /// <summary>
        /// Applies the same under-watch or pending check before letting the view model update the
        /// selected call. In performance mode the menu is collapsed.
        /// </summary>
        private void mnuUpdateCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objVM.SelectedCall != null && (objVM.SelectedCall.DetailCallStatus == Constants.XLTOPTIONUNDERWATCH || objVM.SelectedCall.DetailCallStatus == Constants.XLTOPTIONPENDING))
                {
                    objVM.UpdateCall_fromContextmnu();
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Selected call cannot be updated.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Update call click triggered exception.", ex);
            }
        }

        /// <summary>
        /// Detaches this control from the view model's filter event and lets the view model release
        /// its own events. The host should call it when the control closes.
        /// </summary>
        public void WindowClosed()
        {
            try
            {
                objVM.OnFilterChanged -= OnFilterChanged;
                objVM.DeinitializeEvents();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Window close triggered exception.", ex);
            }
        }
    /// <summary>
    /// Collects the rows in the grid's current visible order, so sorting and filtering decide what
    /// the dashboard and pop-up receive. It returns null if reading fails.
    /// </summary>
    ObservableCollectionEx<XltOptCall> getcontent()
    {
        try
        {
            ObservableCollectionEx<XltOptCall> list = new ObservableCollectionEx<XltOptCall>();
            for (int i = 0; i < grdDetail.VisibleRowCount; i++)
            {
                // A visible row that is not an XltOptCall is added as a null entry, so the list
                // length always equals VisibleRowCount.
                XltOptCall refcontent = grdDetail.GetRow(grdDetail.GetRowHandleByVisibleIndex(i)) as XltOptCall;
                list.Add(refcontent);
            }

            return list;

        }
        catch (Exception ex)
        {
            Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Data Refresh Click triggered exception.", ex);
            return null;
        }
    }

    }
}
