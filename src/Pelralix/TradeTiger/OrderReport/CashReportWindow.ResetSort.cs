/*
 * Two helpers for the cash report window: an IsEnabled-changed handler that unchecks a check box
 * whenever its enabled state flips in either direction, and a routine that clears sorting on every
 * column of gridEMFDetails while logging any failure instead of rethrowing it.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Data;
using Pelralix.TradeTiger.DataModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Diagnostics;
using System.IO;
using Pelralix.TradeTiger.ReportServices;
using DevExpress.Xpf.Printing;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl, IComponentConnector
    {



        private void chkColumn_IsEnabledChanged(object sender,
                                             DependencyPropertyChangedEventArgs e)
        {
            CheckEdit chkLock = sender as CheckEdit;

            // Senders that are not CheckEdit controls are ignored.
            if (chkLock != null)
                chkLock.IsChecked = false;
        }


        private void ResetSortInformation()
        {
            try
            {
                // Copying the columns into a list lets ForEach set SortOrder to None on each one,
                // leaving the grid unsorted.
                List<GridColumn> lstColumnInfo = gridEMFDetails.Columns.ToList();
                lstColumnInfo.ForEach(x => x.SortOrder = ColumnSortOrder.None);
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, so a failed reset can leave some
                // columns still sorted.
                EventLogger.LogEvent(GeneralEvents.Reference, "CashReportWindow_ResetSortInformation_E007", ex.Message + "\t" + ex.StackTrace);
            }
        }

    }
}
