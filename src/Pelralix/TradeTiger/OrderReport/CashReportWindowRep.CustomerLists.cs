/*
 * Collects report rows into per-type lists through the overloaded C methods, and tears down the
 * window's report state in CleanUp. CleanUp empties each list, disposes the report source and
 * helper, releases the shared ReportModel reference and detaches both grids from their data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Controls.Primitives;



using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.OrderServices;
using System.Data.SqlClient;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Filtering;
using Pelralix.TradeTiger.ReportServices;
using DevExpress.Xpf.Editors;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReport.xaml
    /// </summary>

    public partial class CashReportWindowRep : UserControl
    {

        /// <summary>
        /// The overload is chosen by the row's compile-time type, and each overload appends to its
        /// own list, so ObligationReport rows go to lstObligation.
        /// </summary>
        private void C(ObligationReport e)
        {
            lstObligation.Add(e);
        }

        private void C(ShareObligationReport e)
        {
            lstShareObligation.Add(e);
        }

        private void C(DPDetail e)
        {
            lstDPDetail.Add(e);
        }

        private void C(SRDetail e)
        {
            lstSRDetail.Add(e);
        }

        private void LoadCustomerList()
        {
            BindCustomerList();
        }

        private void CleanUp()
        {
            // Locks on gridControl so that code holding the same lock cannot touch the lists or
            // grids mid-teardown.
            lock (gridControl)
            {
                // A throw at any step skips the remaining steps, and the exception text is logged
                // after the CleanUpError string.
                try
                {
                    if (lstObligation != null)
                        lstObligation.Clear();

                    if (lstShareObligation != null)
                        lstShareObligation.Clear();

                    if (lstDPDetail != null)
                        lstDPDetail.Clear();

                    if (lstSRDetail != null)
                        lstSRDetail.Clear();

                    if (lstReportData != null)
                        lstReportData.Clear();

                    if (reportSource != null)
                        reportSource.Dispose();

                    if (reportHelper != null)
                        reportHelper.Dispose();

                    ReportModel.Current.RemoveModelRef();
                    // Clearing ItemsSource leaves neither grid bound to the emptied collections.
                    gridControl.ItemsSource = null;
                    grdDetails.ItemsSource = null;
                }
                catch (Exception ex)
                { GeneralEvents.Reference.WriteLog(this, string.Concat(OrderReportStrings.CleanUpError, Convert.ToString(ex))); }
            }
        }
    }
}
