/*
 * Drives a management dashboard that requests profit and loss figures for a date range and builds
 * grid total summaries when the data arrives. The Show button checks the view model's date
 * filters, then sends a semicolon-separated request to XltOptBusinessObjects. A static completion
 * event from the same class calls PopulateManagementDashboardOnLoaded with the result table, which
 * is used only for its column layout. The handler is attached in the constructor and must be
 * detached through Window_Closed.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.XltOption
{
    /// Management_Dashboard.xaml
    public partial class Management_Dashboard : UserControl
    {
        ManagementDashboardVM objManagementDashboardVM;
        public Management_Dashboard()
        {
            // The view model is created and set as DataContext before InitializeComponent, so XAML
            // bindings find it as soon as the markup loads.
            objManagementDashboardVM = new ManagementDashboardVM();
            this.DataContext = objManagementDashboardVM;
           
            InitializeComponent();
            // A static event keeps a reference to this control until Window_Closed removes the
            // handler.
            XltOptBusinessObjects.OnMgtDashboardDataComplete += new XltOptBusinessObjects.OnMgtDashboardVMtoViewHandler(PopulateManagementDashboardOnLoaded);
            
        }

        private void PopulateManagementDashboardOnLoaded(DataTable pResultSet)
        {
            // Queued on this control's dispatcher, so the grid is changed on the UI thread
            // whichever thread raised the event.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(
                delegate
                {
                    gvDetail.View.ShowFixedTotalSummary = true;

                    // Clearing first keeps summaries from piling up when the dashboard is loaded
                    // more than once.
                    gvDetail.TotalSummary.Clear();

                    // Skips the first column and the last two. With 6 columns, i runs 1, 2, 3, so
                    // only those three get Sum totals.
                    for (int i = 1; i < pResultSet.Columns.Count - 2; i++)
                    {
                        gvDetail.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, pResultSet.Columns[i].ToString()).DisplayFormat = "{0:N2}";
                    }

                    // These two columns are averaged instead of summed.
                    gvDetail.TotalSummary.Add(DevExpress.Data.SummaryItemType.Average, "AvgProfitOrLoss").DisplayFormat = "{0:N2}";

                    gvDetail.TotalSummary.Add(DevExpress.Data.SummaryItemType.Average, "AvgProfitPercent").DisplayFormat = "{0:N2}";
                }));
        }

        private void btnShow_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                
                // A true result from the validation stops the click before any request is built.
                if (objManagementDashboardVM.ValidateDateFilters())
                    return;
                string requestMessage;
                    // Dates use a fixed yyyy-MM-dd HH:mm:ss pattern with a literal .000 for
                    // milliseconds, and QueryType is sent as its integer value.
                    requestMessage = "WindowsID=" + Utility.UserId + ";FromDate=" +objManagementDashboardVM.FromDate.ToString("yyyy-MM-dd HH:mm:ss.000") + ";ToDate=" + objManagementDashboardVM.ToDate.ToString("yyyy-MM-dd HH:mm:ss.000")    +";QueryType="  + Convert.ToInt32(objManagementDashboardVM.QueryType);

                    XltOptBusinessObjects.Reference.RequestforXltOption(false, Constants.TradeRequestTranCode.SP_XLT_GET_MANAGEMENT_DASHBOARD, requestMessage);
                
               
                
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user in a message box, not rethrown.
                GeneralEvents.Reference.RaiseShowMessageBox("btnShow_Click", ex.Message);
            }

        }
      
        private void gvDetail_ShowGridMenu(object sender, GridMenuEventArgs e)
        {

            try
            {
                // Every item in the total-summary menu is hidden.
                if (e.MenuType == GridMenuType.TotalSummary)
                {
                    for (int a = 0; a < e.Customizations.Count; a++)
                    {
                        e.Customizations[a].Visible = false;
                    }
                }
                if (e.MenuType == GridMenuType.Column)
                {
                    for (int a = 0; a < e.Customizations.Count; a++)
                    {
                        // A column menu item stays visible only if its caption is in
                        // XltOptBusinessObjects.visibleMenus.
                        e.Customizations[a].Visible = XltOptBusinessObjects.visibleMenus.Contains(e.Customizations[a].Caption);
                    }
                }
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("gvDetail_ShowGridMenu", ex.Message);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            
            // Deferred through the dispatcher, so focus is requested after the load event has
            // finished.
            Dispatcher.BeginInvoke(new Action(FocusDetailView));
        }
        public void Window_Closed()
        {
            try
            {
                XltOptBusinessObjects.OnMgtDashboardDataComplete -= PopulateManagementDashboardOnLoaded;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("gvDetail_ShowGridMenu", ex.Message);
            }
        }
        private void FocusDetailView()
        {
            bool bFocused = tvDetail.Focus();
        }
    }
}
