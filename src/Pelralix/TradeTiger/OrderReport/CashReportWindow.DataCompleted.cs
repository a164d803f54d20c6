namespace Pelralix.TradeTiger.OrderReport
{
    using DevExpress.Data.Filtering;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.TS.Equity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Keys = System.Windows.Forms.Keys;

    public partial class CashReportWindow : UserControl, IComponentConnector
    {
        /// <summary>
        /// Called when a report's data has arrived. Notices for other reports are ignored, so one
        /// window never rebinds to data it does not show.
        /// </summary>
        public void DataCompleted(ReportsName reportCompleted)
        {
            try
            {
                if (reportCompleted != this.ReportName)
                {
                    return;
                }
                switch (this.ReportName)
                {
                    case ReportsName.TradeList:
                        // Queued on the grid's dispatcher, so it runs after this handler returns
                        // rather than in line with the steps below.
                        this.grdPending.Dispatcher.BeginInvoke(new Action(this.IC));
                        this.UpdateRecordCount();
                        // With no rows, the status is set and the method returns early, so layout
                        // restore and BC() are skipped for an empty trade list.
                        if (this.dcb() <= 0)
                        {
                            ReportsData.GetInstance().SetRportStatus("No records found", BrushColor.DeepOrange);
                            return;
                        }
                        // Locks on the grid object, so layout restore and reconnect handling do
                        // not interleave with other code that locks the same grid.
                        lock (this.sd)
                        {
                            this.RestoreGridLayout();
                            NCOrderVM viewModel = (object) this.objGeneralVM as NCOrderVM;
                            if (viewModel != null)
                            {
                                viewModel.UpdateColumnWidths();
                            }
                            this.grdPending.Dispatcher.BeginInvoke(new Action(this.JC));
                            // After a reconnect, the detail report is cleared and reloaded once.
                            // The flag is reset so later completions do not reload it again.
                            if (Constants.IsLoginReconncet && (this.OnUpdateDetailsReport != null))
                            {
                                this.ClearReportDetails();
                                this.OnUpdateDetailsReport();
                                Constants.IsLoginReconncet = false;
                            }
                            if (this.OnResizeRptWnd != null)
                            {
                                this.OnResizeRptWnd(this.ReportName);
                            }
                            this.grdPending.Dispatcher.BeginInvoke(new Action(this.KC));
                        }
                        break;

                    case ReportsName.CDetails:
                        // The items source is cleared before rebinding, so the grid drops rows
                        // from an earlier load.
                        this.gridOtherReports.ItemsSource = null;
                        this.C(false);
                        this.LB();
                        return;

                    case ReportsName.Deliveries:
                    case ReportsName.NetPositionWithCharges:
                        this.gridOtherReports.ItemsSource = null;
                        this.C(false);
                        this.ShowNoRecordsMessage();
                        this.BB();
                        return;

                    case ReportsName.NetPosition:
                    case ReportsName.CPnLSummary:
                        this.gridOtherReports.ItemsSource = null;
                        this.C(false);
                        this.UpdateRecordCount();
                        this.ShowNoRecordsMessage();
                        // Auto refresh is switched off once net position data arrives, so later
                        // loads must turn it back on explicitly.
                        if (this.ReportName == ReportsName.NetPosition)
                        {
                            if (ReportsData.GetInstance().IsAutoRefresh(this.ReportName))
                            {
                                ReportsData.GetInstance().SetAutoRefresh(this.ReportName, false);
                            }
                        }
                        // Rows exist, so focus moves to the first row. TopRowIndex is only reset
                        // for report names other than these two, which never happens inside this
                        // case, so scroll position is kept.
                        if (this.gridOtherReports.VisibleRowCount > 0)
                        {
                            if (this.ReportName != ReportsName.CPnLSummary)
                            {
                                if (this.ReportName != ReportsName.NetPosition)
                                {
                                    this.gvOtherReports.TopRowIndex = 0;
                                }
                            }
                            this.gvOtherReports.FocusedRowHandle = 0;
                        }
                        break;

                    case ReportsName.CashObligation:
                        this.gridOtherReports.ItemsSource = ReportsData.GetInstance().cashOblig.lstObligation;
                        this.gridOtherReports.RefreshData();
                        // Only this case checks that the column exists. The obligation cases below
                        // index PendingAmount directly, and if the column is absent the exception
                        // is logged and BC() is skipped.
                        if (this.gridOtherReports.Columns["PendingAmount"] != null)
                        {
                            if (this.gridOtherReports.Columns["PendingAmount"].Visible)
                            {
                                this.gridOtherReports.Columns["PendingAmount"].Visible = false;
                            }
                        }
                        break;

                    case ReportsName.ShareObligation:
                        this.gridOtherReports.ItemsSource = ReportsData.GetInstance().shareOblig.lstShareObligation;
                        this.gridOtherReports.RefreshData();
                        if (this.gridOtherReports.Columns["PendingAmount"].Visible)
                        {
                            this.gridOtherReports.Columns["PendingAmount"].Visible = false;
                        }
                        break;

                    case ReportsName.DetailObligation:
                        this.gridOtherReports.ItemsSource = ReportsData.GetInstance().srDetail.lstSRDetail;
                        this.gridOtherReports.RefreshData();
                        this.BB();
                        if (this.gridOtherReports.Columns["PendingAmount"].Visible)
                        {
                            this.gridOtherReports.Columns["PendingAmount"].Visible = false;
                        }
                        break;

                    case ReportsName.Inquiry:
                        this.gridOtherReports.ItemsSource = ReportsData.GetInstance().dpDetail.LstDPDetail;
                        this.gridOtherReports.RefreshData();
                        this.BB();
                        if (this.gridOtherReports.Columns["PendingAmount"].Visible)
                        {
                            this.gridOtherReports.Columns["PendingAmount"].Visible = false;
                        }
                        break;

                    case ReportsName.EDISDetails:
                    {
                        this.gridEMFDetails.ItemsSource = RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail;
                        this.gridEMFDetails.RefreshData();
                        ReportsData.GetInstance().UpdateReportStatus(ReportsName.EDISDetails, Constants.ReportStatus.Completed);
                        this.BB();
                        // If no delivery row is checked, every row is checked and select-all is
                        // set, so a fresh load starts with all rows selected.
                        if (!RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail.Any<EMFDetail>(detail => detail.IsChecked))
                        {
                            foreach (EMFDetail detail in RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail)
                            {
                                detail.IsChecked = true;
                            }
                            this.IsAllSelected = true;
                        }
                        // Reapplies the pending, completed or all option from whichever radio
                        // button is checked, so the new rows follow the current choice.
                        if (this.ps.IsChecked == true)
                        {
                            this.D(ReportOptions.CashPnd);
                        }
                        else if (this.pt.IsChecked == true)
                        {
                            this.D(ReportOptions.CashCompleted);
                        }
                        else if (this.pu.IsChecked == true)
                        {
                            this.D(ReportOptions.CashAll);
                        }
                        List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
                        // The list is locked while it is read to build the subscriptions, and each
                        // item's order key comes from its NERS file name. Subscription happens
                        // after the lock is released.
                        lock (RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail)
                        {
                            foreach (EMFDetail current in RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail)
                            {
                                string str2 = string.Empty;
                                str2 = current.NERSFileName;
                                string str = current.SecurityID;
                                MarketWatchItem item = new MarketWatchItem();
                                item.SecurityID = str;
                                item.ISIN = current.ISIN;
                                item.NERSFileName = str2;
                                item.OrderKey = MarketWatchItem.GetOrderKey(str2);
                                marketWatchItems.Add(item);
                            }
                        }
                        ReportsData.GetInstance().SubscribeMarketWatch(marketWatchItems);
                        break;
                    }

                    case ReportsName.EDIS2Details:
                    {
                        List<EMFToDPDetail> list = new List<EMFToDPDetail>();
                        // Rows with DpId 0 are collected first and removed after the loop, because
                        // removing from the list while enumerating it would throw.
                        foreach (EMFToDPDetail item in RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail)
                        {
                            if (item.DpId == 0L)
                            {
                                list.Add(item);
                            }
                        }
                        // Selection is read before the DpId 0 rows are removed. If only removed
                        // rows were checked, the remaining rows are not auto-selected.
                        bool enabled = RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail.Any<EMFToDPDetail>(detail => detail.IsChecked);
                        foreach (EMFToDPDetail key in list)
                        {
                            RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail.Remove(key);
                        }
                        this.gridEMFDetails.ItemsSource = RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail;
                        if (!enabled)
                        {
                            foreach (EMFToDPDetail drSelectedRow in RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail)
                            {
                                drSelectedRow.IsChecked = true;
                            }
                            this.IsAllSelected = true;
                        }
                        // Both cached reports are cleared once the rows are bound. The grid still
                        // holds the list object, so this relies on ClearReport not emptying that
                        // same list.
                        ReportsAPI.ClearReport(ReportsName.CPnLSummary);
                        ReportsAPI.ClearReport(ReportsName.EDIS2Details);
                        break;
                    }
                }
                this.BC();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("DataCompleted", exception.Message + " " + exception.StackTrace);
            }
        }

        private void ShowNoRecordsMessage()
        {
            try
            {
                if (this.dcb() <= 0)
                {
                    ReportsData.GetInstance().SetRportStatus("No records found", BrushColor.DeepOrange);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog("ShowMessageLblNoDataFound_if_GridRowCountLessOrEqualsZero", exception.Message + " " + exception.StackTrace);
            }
        }
    }
}
