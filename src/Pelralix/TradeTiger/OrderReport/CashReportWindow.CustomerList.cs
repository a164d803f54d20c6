using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using Timer = System.Timers.Timer;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        /// <summary>
        /// Clears the typed key when focus leaves, so a later visit does not carry on an old
        /// search.
        /// </summary>
        private void cmbCustomerList_LostFocus(object sender, RoutedEventArgs e)
        {
            cmbCustomerList.PressedKey = string.Empty;
        }
        /// <summary>
        /// Clears the combo box's typed key, so type-ahead starts fresh after a click.
        /// </summary>
        private void cmbCustomerList_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cmbCustomerList.PressedKey = string.Empty;
        }
        private void cmbCustomerList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A cleared selection does nothing, so neither the report view nor the DP ids
                // change.
                if (cmbCustomerList.SelectedItem != null)
                {
                    // The setting decides whether the report opens as its own control or the
                    // existing category is told to change.
                    if (Global.UserSettings.GetInstance().ShowSeparateReportsWnd)
                    {
                        SelectedReportView.Helper.AddReportControl(View.Common.Constants.GvmReport, ReportType);
                    }
                    else
                    {
                        SelectedReportView.Helper.RaiseCategoryChanged(View.Common.Constants.GvmReport);
                    }
                    // The DP ids are refreshed after the report view is updated for the new
                    // customer.
                    UpdateDpID();
                }
            }
            catch (Exception ex)
            {
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference,
                    EnumToDescriptionConverter.GetEnumDescription(Constants.eMessages.CMBCUSTOMERLIST_SELECTIONCHANGED),
                    ex.Message + EnumToDescriptionConverter.GetEnumDescription(Constants.eMessages.ERROR_DETAIL) + ex.StackTrace);
            }
        }
        /// <summary>
        /// Reloads the DP id list for the current customer and selects the first entry when there
        /// is one.
        /// </summary>
        public void UpdateDpID()
        {
            try
            {
                {
                    // Under the PelraLix broker configuration the DP list is never refreshed.
                    if (Constants.MyUser == User.Pelralix)
                        return;

                    // Only a DPSRVM view model carries a DP list. Any other view model leaves the
                    // list as it is.
                    if (objGeneralVM is DPSRVM drm)
                    {
                        drm.LoadDpList();
                        // With an empty list the previous SelectedBranchDp is kept, but the combo
                        // box is still updated with the empty list.
                        if (drm.DPSRDPList.Count > 0)
                            drm.SelectedDPSRDP = drm.DPSRDPList[0];
                        cmbBranchDpList.UpdateAccTypeDp(drm.DPSRDPList);
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEventLogs.Helper.objEventLogger(GeneralEvents.Reference,
                        EnumToDescriptionConverter.GetEnumDescription(Constants.eMessages.UPDATEDPID),
                        ex.Message + EnumToDescriptionConverter.GetEnumDescription(Constants.eMessages.ERROR_DETAIL) + ex.StackTrace);
            }
        }
    }
}
