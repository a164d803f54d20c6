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
    public partial class CashReportWindow : UserControl
    {
        /// <summary>
        /// Copies the header check state onto every e-sign flag of the session list that belongs to
        /// the active demat report. The grid is then refreshed so the rows show the new state.
        /// </summary>
        private void CheckEdit_Checked(object sender, RoutedEventArgs e)
        {
            // With no visible rows nothing is marked, and IsRequiredAllDmatDetails keeps its
            // previous value.
            if (gridEMFDetails.VisibleRowCount > 0)
            {
                try
                {
                    CheckEdit chk = sender as CheckEdit;
                    if (chk == null)
                        return;
                    if (ReportType == ReportsName.PhysicalDematDetails)
                    {
                        if (RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail != null)
                        {
                            foreach (EMFDetail item in RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail)
                            {
                                // GetValueOrDefault turns an indeterminate (null) check into
                                // false, so rows are unmarked and never left in a mixed state.
                                item.IsESigned = chk.IsChecked.GetValueOrDefault();
                            }
                        }
                    }

                    if (ReportType == ReportsName.TransferToDefaultDPA)
                    {
                        if (RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail != null)
                        {
                            foreach (EMFToDPDetail item in RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail)
                            {
                                item.IsESigned = chk.IsChecked.GetValueOrDefault();
                            }
                        }
                    }
                    // This flag is set for any report, not only the two demat ones handled above.
                    IsRequiredAllDmatDetails = chk.IsChecked.GetValueOrDefault();
                    gridEMFDetails.RefreshData();
                }
                catch (Exception ex)
                {
                    EventLogger.LogEvent(GeneralEvents.Reference, "CashReportWindow_CheckEdit_Checked_E003", ex.Message + "\t" + ex.StackTrace);
                }
            }
        }
    }
}
