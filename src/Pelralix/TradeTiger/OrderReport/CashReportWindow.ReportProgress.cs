/*
 * Shows loading progress for some reports by turning current and total record counts into a
 * percentage on the pbStatus bar. UpdateReports picks the report types that show progress and
 * passes the counts to UpdateProgressBar, which sets the value and shows the bar only while
 * loading is partway done. Both methods send errors to the monitor instead of throwing.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        #region Private Members
        private const string ExcludedSegment = "EXCLUDED_SEGMENT";
        #endregion

        #region Private Methods
        #endregion

        #region Public Methods
        #endregion

        #region Private Events



        public void UpdateReports(int currRecords, int totalRecords)
        {
            try
            {
                // Only OrderBook, NetPosition and DPSR update the bar; any other report name
                // leaves it as it was.
                switch (this.ReportName)
                {
                    case ReportsName.OrderBook:
                        // The total is passed first, matching UpdateProgressBar's parameter order.
                        UpdateProgressBar(totalRecords, currRecords);
                        break;
                    case ReportsName.NetPosition:
                    case ReportsName.DPSR:
                        UpdateProgressBar(totalRecords, currRecords);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-UpdateReports-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        private void UpdateProgressBar(int totalRecords, int currRecords)
        {
            try
            {
                // A zero or negative total leaves the bar untouched and avoids a division by zero.
                if (totalRecords > 0)
                {
                    // Integer arithmetic truncates: 37 of 150 gives 3700 / 150 = 24.
                    pbStatus.Value = (currRecords * 100 / totalRecords);
                    // The bar is hidden before the first record arrives and once all records are
                    // done.
                    if (pbStatus.Value == 0 || pbStatus.Value == 100)
                    {
                        pbStatus.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        pbStatus.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-UpdateProgressBar-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        #endregion
    }
}
