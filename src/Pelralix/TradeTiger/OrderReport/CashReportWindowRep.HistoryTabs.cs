/*
 * Sets grid column headings according to the index selected in hk, builds order-report and
 * trade-report requests for the exchange in the focused row of gvCash, resets per-row visibility
 * flags in matched order report rows, and exports the grid behind a context menu to Excel. Both
 * request builders follow the same path: clear their grid, fill an OrderReportHeader, wrap it in a
 * dyna request, record the request id in he, oReqId and LastCashRequestID, drop cached rows
 * carrying that id, then pass the serialized request to fv. Every method catches any exception and
 * reports it through RaiseOnShowMessageBox instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.IO;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml
    /// </summary>
    public partial class CashReportWindowRep : UserControl
    {
        #region Event Handlers

        #region ChangeColumnHeader

        /// <summary>
        /// Renames the columns of the given grid by the index selected in hk. Indexes 0, 1, 3 and 9
        /// take heading text from arrays returned by GetColumnHeaderSettings, while 4 to 8 use
        /// fixed pairs from Constants. Index 2 and any index above 9 match no case, so the grid is
        /// left unchanged. A null settings array returns at once, which also skips the hiding steps
        /// that follow for index 0.
        /// </summary>
        private void ChangeColumnHeader(GridControl p_gridName)
        {
            try
            {
                switch (hk.SelectedIndex)
                {
                    case 0:
                        if (Utilities.Utility.GetColumnHeaderSettings().CashWindow == null) return;

                        // GetUpperBound(0) is the last valid index, so the loop uses <= to include
                        // the final entry. With three entries the bound is 2 and i takes 0, 1 and
                        // 2. With an empty array the bound is -1 and the body never runs.
                        for (int i = 0; i <= Utilities.Utility.GetColumnHeaderSettings().CashWindow.GetUpperBound(0); i++)
                        {
                            // The Columns indexer is tested for null first, so configured entries
                            // whose column name is not in this grid are skipped rather than
                            // renamed.
                            if (p_gridName.Columns[Utilities.Utility.GetColumnHeaderSettings().CashWindow[i].ColumnName] != null)
                                p_gridName.Columns[Utilities.Utility.GetColumnHeaderSettings().CashWindow[i].ColumnName].Header = Utilities.Utility.GetColumnHeaderSettings().CashWindow[i].Header;
                        }

                        // For index 0 these helper and id columns are hidden after the renaming.
                        // Setting ShowInColumnChooser to false also keeps them out of the column
                        // chooser, so the user cannot show them again from there.
                        p_gridName.Columns[Constants.LimitPrice].Visible = false;
                        p_gridName.Columns[Constants.LimitPrice].ShowInColumnChooser = false;
                        p_gridName.Columns[Constants.TradeRefNo].Visible = false;
                        p_gridName.Columns[Constants.TradeRefNo].ShowInColumnChooser = false;
                        p_gridName.Columns[Constants.BranchId].Visible = false;
                        p_gridName.Columns[Constants.BranchId].ShowInColumnChooser = false;
                        p_gridName.Columns[Constants.StateNo].Visible = false;
                        p_gridName.Columns[Constants.StateNo].ShowInColumnChooser = false;
                        // CODVisibility is the only column in this block that is tested for null
                        // before use, so a grid without it still gets the remaining columns
                        // hidden.
                        if (p_gridName.Columns[Constants.CODVisibility] != null)
                        {
                            p_gridName.Columns[Constants.CODVisibility].Visible = false;
                            p_gridName.Columns[Constants.CODVisibility].ShowInColumnChooser = false;
                        }
                        // UserId and ActivityType are hidden but, unlike their neighbours, stay
                        // listed in the column chooser.
                        p_gridName.Columns[Constants.UserId].Visible = false;
                        p_gridName.Columns[Constants.ActivityType].Visible = false;
                        p_gridName.Columns[Constants.NseExchangeCheck].Visible = false;
                        p_gridName.Columns[Constants.NseExchangeCheck].ShowInColumnChooser = false;
                        p_gridName.Columns[Constants.TiggerStopLossVisibility].Visible = false;
                        p_gridName.Columns[Constants.TiggerStopLossVisibility].ShowInColumnChooser = false;
                        p_gridName.Columns[Constants.TriggerPriceVisibility].Visible = false;
                        p_gridName.Columns[Constants.TriggerPriceVisibility].ShowInColumnChooser = false;
                        p_gridName.Columns[Constants.LimitPriceVisibility].Visible = false;
                        p_gridName.Columns[Constants.LimitPriceVisibility].ShowInColumnChooser = false;
                        p_gridName.Columns[Constants.StopLossVisibility].Visible = false;
                        p_gridName.Columns[Constants.StopLossVisibility].ShowInColumnChooser = false;
                        p_gridName.Columns[Constants.ValueVisibility].Visible = false;
                        p_gridName.Columns[Constants.ValueVisibility].ShowInColumnChooser = false;
                        break;

                    case 1:
                        if (Utilities.Utility.GetColumnHeaderSettings().CashWindowHistory == null) return;

                        for (int i = 0; i <= Utilities.Utility.GetColumnHeaderSettings().CashWindowHistory.GetUpperBound(0); i++)
                        {
                            if (p_gridName.Columns[Utilities.Utility.GetColumnHeaderSettings().CashWindowHistory[i].ColumnName] != null)
                                p_gridName.Columns[Utilities.Utility.GetColumnHeaderSettings().CashWindowHistory[i].ColumnName].Header = Utilities.Utility.GetColumnHeaderSettings().CashWindowHistory[i].Header;
                        }
                        break;

                    case 3:
                        if (Utilities.Utility.GetColumnHeaderSettings().CashWindowSupport == null) return;

                        for (int i = 0; i <= Utilities.Utility.GetColumnHeaderSettings().CashWindowSupport.GetUpperBound(0); i++)
                        {
                            if (p_gridName.Columns[Utilities.Utility.GetColumnHeaderSettings().CashWindowSupport[i].ColumnName] != null)
                                p_gridName.Columns[Utilities.Utility.GetColumnHeaderSettings().CashWindowSupport[i].ColumnName].Header = Utilities.Utility.GetColumnHeaderSettings().CashWindowSupport[i].Header;
                        }

                        // For index 3, UserId and ActivityType are hidden after the configured
                        // headings are applied, and the column chooser is not changed.
                        p_gridName.Columns[Constants.UserId].Visible = false;
                        p_gridName.Columns[Constants.ActivityType].Visible = false;
                        break;

                    case 4:
                        // Index 4 shares the Amount, Target, trigger and stop loss headings with
                        // index 5 and adds the Tiger heading.
                        p_gridName.Columns[Constants.Value].Header = Constants.Amount;
                        p_gridName.Columns[Constants.TargetPrice].Header = Constants.Target;
                        p_gridName.Columns[Constants.TigerPrice].Header = Constants.Tiger;
                        p_gridName.Columns[Constants.TargetTriggerPrice].Header = Constants.Target_Trigger;
                        p_gridName.Columns[Constants.StopLossTriggerPrice].Header = Constants.SL_Trigger;
                        p_gridName.Columns[Constants.StopLossPrice].Header = Constants.Stop_Loss;
                        break;

                    case 5:
                        // Index 5 repeats the shared headings and adds Users, Trailing SL, Square
                        // Off and BO Status.
                        p_gridName.Columns[Constants.Value].Header = Constants.Amount;
                        p_gridName.Columns[Constants.Remarks].Header = Constants.Users;
                        p_gridName.Columns[Constants.TargetPrice].Header = Constants.Target;
                        p_gridName.Columns[Constants.TrailingStopLoss].Header = Constants.Trailing_SL;
                        p_gridName.Columns[Constants.SquareOffPrice].Header = Constants.Square_Off;
                        p_gridName.Columns[Constants.BOStatus].Header = Constants.BO_Status;
                        p_gridName.Columns[Constants.TargetTriggerPrice].Header = Constants.Target_Trigger;
                        p_gridName.Columns[Constants.StopLossTriggerPrice].Header = Constants.SL_Trigger;
                        p_gridName.Columns[Constants.StopLossPrice].Header = Constants.Stop_Loss;
                        break;

                    case 6:
                        // Index 6 gives the offline request columns their headings, including
                        // status, trade number, rate, validity, remarks, channel and online flag.
                        p_gridName.Columns[Constants.Remarks].Header = Constants.Users;
                        p_gridName.Columns[Constants.OffLineRequestStatus].Header = Constants.Offline_Status;
                        p_gridName.Columns[Constants.TradeNo].Header = Constants.Offline_TradeNo;
                        p_gridName.Columns[Constants.OffLineRate].Header = Constants.Offline_Rate;
                        p_gridName.Columns[Constants.IsCounter].Header = Constants.Is_Counter;
                        p_gridName.Columns[Constants.LogTime].Header = Constants.Log_Time;
                        p_gridName.Columns[Constants.OffLineValidTill].Header = Constants.OffLineValidTill;
                        p_gridName.Columns[Constants.OffLineRemarks].Header = Constants.Offline_Remarks;
                        p_gridName.Columns[Constants.OffLineChannel].Header = Constants.Offline_Channel;
                        p_gridName.Columns[Constants.IsOnLine].Header = Constants.Is_OnLine;
                        break;

                    case 7:
                        // Index 7 relabels the offline target, tiger, stop loss, log time and
                        // narration columns, plus the shared Users, validity, channel and online
                        // headings.
                        p_gridName.Columns[Constants.Remarks].Header = Constants.Users;
                        p_gridName.Columns[Constants.StopLossPrice].Header = Constants.Stop_Loss;
                        p_gridName.Columns[Constants.OffLineTargetPrice].Header = Constants.Offline_Target;
                        p_gridName.Columns[Constants.OffLineTigerPrice].Header = Constants.Offline_Tiger;
                        p_gridName.Columns[Constants.OffLineStopLoss].Header = Constants.Offline_StopLoss;
                        p_gridName.Columns[Constants.OffLineValidTill].Header = Constants.OffLineValidTill;
                        p_gridName.Columns[Constants.OffLineLogTime].Header = Constants.Offline_LogTime;
                        p_gridName.Columns[Constants.OffLineNarration].Header = Constants.Offline_Narration;
                        p_gridName.Columns[Constants.OffLineChannel].Header = Constants.Offline_Channel;
                        p_gridName.Columns[Constants.IsOnLine].Header = Constants.Is_OnLine;
                        break;

                    case 8:
                        // For index 8 each rename is guarded by its own null test, so any of the
                        // three columns may be absent.
                        if (p_gridName.Columns[Constants.AMOScripName] != null) p_gridName.Columns[Constants.AMOScripName].Header = Constants.AMOScriptName;
                        if (p_gridName.Columns[Constants.AMOExpDate] != null) p_gridName.Columns[Constants.AMOExpDate].Header = Constants.AMOExpiry;
                        if (p_gridName.Columns[Constants.GTCTradeRefNo] != null) p_gridName.Columns[Constants.GTCTradeRefNo].Header = Constants.Broker_Ref_No;
                        break;
                    case 9:
                        // For index 9 the headings come from CashWindowStrategy and are applied
                        // over every entry, by the same inclusive upper-bound loop used above.
                        if (Utilities.Utility.GetColumnHeaderSettings().CashWindowStrategy == null) return;

                        for (int i = 0; i <= Utilities.Utility.GetColumnHeaderSettings().CashWindowStrategy.GetUpperBound(0); i++)
                        {
                            p_gridName.Columns[Utilities.Utility.GetColumnHeaderSettings().CashWindowStrategy[i].ColumnName].Header = Utilities.Utility.GetColumnHeaderSettings().CashWindowStrategy[i].Header;
                        }

                        break;
                }
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Utility.ConvertToString(Ex)); }
        }

        #endregion ChangeColumnHeader

        #region IsVisibleChanged

        #region LiveOrderRequestSegmentWise

        /// <summary>
        /// Asks for a new order report. RefreshGrid runs first, then the request is built for the
        /// segment from GetExchangeSegment and the exchange in the focused row of gvCash. Before fv
        /// is called, cached order rows with the same request id are removed, so rows from an
        /// earlier request with that id are not kept alongside the new reply.
        /// </summary>
        private void LiveOrderRequestSegmentWise()
        {
            try
            {
                RefreshGrid();

                // The id joins the numeric value of CashOrderReportRequest with
                // CashOrderRequestSuffix. The trade request id is built from OrderReportRequest
                // and RequestSuffix instead, so the two requests keep separate ids.
                string requestId = ((int)Global.Constants.TradeRequestTranCode.CashOrderReportRequest).ToString() + Constants.CashOrderRequestSuffix;

                Global.OrderReportHeader objOrderReportHeader = new Global.OrderReportHeader();
                objOrderReportHeader.SessionID = Global.Constants.SessionID.ToString();
                // TranCode is OrderReportRequest for both the order and the trade request. The
                // ReportType set below is what tells them apart.
                objOrderReportHeader.TranCode = ((int)Global.Constants.TradeRequestTranCode.OrderReportRequest).ToString();
                objOrderReportHeader.ReportRequestId = requestId;
                objOrderReportHeader.UserCategory = Constants.Customer_String;
                objOrderReportHeader.UserType = Constants.DefaultHeaderValue;
                objOrderReportHeader.ActivityType = Constants.DefaultHeaderValue;
                objOrderReportHeader.Password = "";
                objOrderReportHeader.EncrKey = Constants.RequestSuffix;

                Global.DynaPreRequestHeader objDynaRequestHeader = Global.DynaRequestFactory.CreateNewDynaRequest();
                objDynaRequestHeader.Header = objOrderReportHeader;
                // Dates, scrip code and order number are sent as empty strings. The request is
                // therefore narrowed only by segment, exchange and report type.
                objDynaRequestHeader.FromDate = string.Empty;
                objDynaRequestHeader.ToDate = string.Empty;
                objDynaRequestHeader.Segment = GetExchangeSegment();
                objDynaRequestHeader.ScripCode = string.Empty;
                objDynaRequestHeader.OrderNo = string.Empty;
                objDynaRequestHeader.ReportType = Constants.OrderReportType;
                // The exchange is read from the Xchange cell of the focused row of gvCash and
                // turned into text by ConvertToString.
                objDynaRequestHeader.Exchange = Utility.ConvertToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.Xchange));

                // The same exchange text is stored in he under the request id before the request
                // is sent.
                he[requestId] = Utility.ConvertToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.Xchange));

                // oReqId maps this request id to OrderRequest. The trade method stores
                // TradeRequest under its own id in the same map.
                Global.DataContext.DynamicRequestDatasetObj.oReqId[objOrderReportHeader.ReportRequestId] = Constants.OrderRequest;

                string requestString = Utility.ConvertToString(objDynaRequestHeader);

                // LastCashRequestID is overwritten by both request methods, so it holds the id of
                // whichever request was sent most recently.
                Global.ReportData.LastCashRequestID = objOrderReportHeader.ReportRequestId;

                // The Count test skips the select when dtNewOrderDetails is empty. SelectDataRow
                // first collects the matching rows into an array, and the loop then removes them
                // one by one, so the table is not changed while the filter is being evaluated.
                if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oOrderDetails.dtNewOrderDetails.Rows.Count != 0)
                {
                    // The filter expression is ReportReqID, the request id and Quote joined into
                    // one string.
                    DataRow[] row1 = Utilities.Utility.SelectDataRow(ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oOrderDetails.dtNewOrderDetails, Constants.ReportReqID + objDynaRequestHeader.ReportRequestId + Constants.Quote);

                    foreach (DataRow drDetails in row1)
                    {
                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oOrderDetails.dtNewOrderDetails.Rows.Remove(drDetails);
                    }
                }

                // fv is called only when it is assigned. With fv null nothing is sent, but the
                // grid refresh, bookkeeping and row removal above have already taken place.
                if (fv != null)
                    fv(Global.Constants.TradeRequestTranCode.OrderReportRequest, Utility.ConvertToString(requestString));
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Ex.Message + Constants.MessageSeperator + Ex.StackTrace); }
        }

        #endregion LiveOrderRequestSegmentWise

        #region LiveTradeRequestSegmentWise

        /// <summary>
        /// Trade-report counterpart of LiveOrderRequestSegmentWise. It calls RefreshTradeGrid, sets
        /// ReportType to TradeReportType and clears matching rows from dtTradeDetail rather than
        /// dtNewOrderDetails.
        /// </summary>
        private void LiveTradeRequestSegmentWise()
        {
            try
            {
                RefreshTradeGrid();

                Global.OrderReportHeader objOrderReportHeader = new Global.OrderReportHeader();
                objOrderReportHeader.SessionID = Global.Constants.SessionID.ToString();
                objOrderReportHeader.TranCode = ((int)Global.Constants.TradeRequestTranCode.OrderReportRequest).ToString();
                // The id is built from OrderReportRequest and RequestSuffix, which keeps it apart
                // from the order request id in he and oReqId.
                objOrderReportHeader.ReportRequestId = ((int)Global.Constants.TradeRequestTranCode.OrderReportRequest).ToString() + Constants.RequestSuffix;
                objOrderReportHeader.UserCategory = Constants.Customer_String;
                objOrderReportHeader.UserType = Constants.DefaultHeaderValue;
                objOrderReportHeader.ActivityType = Constants.DefaultHeaderValue;
                objOrderReportHeader.Password = "";
                objOrderReportHeader.EncrKey = Constants.RequestSuffix;

                Global.DynaPreRequestHeader objDynaRequestHeader = Global.DynaRequestFactory.CreateNewDynaRequest();
                objDynaRequestHeader.Header = objOrderReportHeader;
                objDynaRequestHeader.FromDate = string.Empty;
                objDynaRequestHeader.ToDate = string.Empty;
                objDynaRequestHeader.Segment = GetExchangeSegment();
                objDynaRequestHeader.ScripCode = string.Empty;
                objDynaRequestHeader.OrderNo = string.Empty;
                objDynaRequestHeader.ReportType = Constants.TradeReportType;
                objDynaRequestHeader.Exchange = Utility.ConvertToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.Xchange));

                // The exchange of the focused row is stored in he under the trade request id, and
                // oReqId marks that id as TradeRequest.
                he[objOrderReportHeader.ReportRequestId] = Utility.ConvertToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.Xchange));

                Global.DataContext.DynamicRequestDatasetObj.oReqId[objOrderReportHeader.ReportRequestId] = Constants.TradeRequest;

                string requestString = Utility.ConvertToString(objDynaRequestHeader);

                // Cached trade rows whose ReportReqID equals this id are collected first and then
                // removed from dtTradeDetail, but only when the table has rows.
                if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails.dtTradeDetail.Rows.Count != 0)
                {
                    DataRow[] row1 = Utilities.Utility.SelectDataRow(ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails.dtTradeDetail, Constants.ReportReqID + objDynaRequestHeader.ReportRequestId + Constants.Quote);

                    foreach (DataRow drTrade in row1)
                    {
                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails.dtTradeDetail.Rows.Remove(drTrade);
                    }
                }

                // Here LastCashRequestID is set after the row removal, though still before the
                // request is passed to fv.
                Global.ReportData.LastCashRequestID = objOrderReportHeader.ReportRequestId;

                if (fv != null)
                    fv(Global.Constants.TradeRequestTranCode.OrderReportRequest, Utility.ConvertToString(requestString));
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Ex.Message + Constants.MessageSeperator + Ex.StackTrace); }
        }

        #endregion LiveTradeRequestSegmentWise

        #region UpdateTradeReport

        /// <summary>
        /// Rebuilds dtReportTrade from table 19 of DynamicRequestDatasetObj. It then goes through
        /// the rows of oNCOrder.dtOrderReport whose ReportID matches GetGridRequestID(RequestID)
        /// and sets their visibility flags. When no row matches, only the table rebuild takes
        /// effect.
        /// </summary>
        public void UpdateTradeReport(string RequestID)
        {
            try
            {
                // After these two assignments, dtReportTrade holds the result of Utility.Clone on
                // table 19.
                dtReportTrade = Utilities.Utility.CopyDataTableStruct(Utilities.Utility.GetDataTable(Global.DataContext.DynamicRequestDatasetObj, 19));
                dtReportTrade = Utilities.Utility.Clone(Utilities.Utility.GetDataTable(Global.DataContext.DynamicRequestDatasetObj, 19));

                foreach (DataRow drGridRow in Utilities.Utility.SelectDataRow(ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport, Constants.ReportID + GetGridRequestID(RequestID) + Constants.Quote))
                {
                    // TiggerStopLossVisibility is set to Visible on every matched row, whatever it
                    // held before.
                    Utilities.Utility.SetData(drGridRow, Constants.TiggerStopLossVisibility, Visibility.Visible);

                    // A flag stays Visible only when its text is non-empty and its value is
                    // already Visible. Null, empty text and any other Visibility value, such as
                    // Hidden, become Collapsed. The empty test runs first, so the cast to
                    // Visibility is reached only when the value has text, and the cast needs that
                    // value to be a boxed Visibility.
                    if (!Utility.IsNullOrEmpty(Utility.ConvertToString(Utilities.Utility.GetData(drGridRow, Constants.TriggerPriceVisibility)))
                        && (Visibility)Utilities.Utility.GetData(drGridRow, Constants.TriggerPriceVisibility) == Visibility.Visible)
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.TriggerPriceVisibility, Visibility.Visible);
                    }
                    else
                    {
                        // In this branch the second write is the last one, so Collapsed is the
                        // value the row keeps.
                        Utilities.Utility.SetData(drGridRow, Constants.TriggerPriceVisibility, Visibility.Visible);
                        Utilities.Utility.SetData(drGridRow, Constants.TriggerPriceVisibility, Visibility.Collapsed);
                    }

                    // For trade rows LimitPriceVisibility keeps an existing Visible and otherwise
                    // collapses. The order method instead forces it to Visible.
                    if (!Utility.IsNullOrEmpty(Utility.ConvertToString(Utilities.Utility.GetData(drGridRow, Constants.LimitPriceVisibility)))
                        && (Visibility)Utilities.Utility.GetData(drGridRow, Constants.LimitPriceVisibility) == Visibility.Visible)
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.LimitPriceVisibility, Visibility.Visible);
                    }
                    else
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.LimitPriceVisibility, Visibility.Collapsed);
                    }

                    // For trade rows StopLossVisibility is forced to Visible. The order method
                    // instead applies the keep-or-collapse rule to it.
                    Utilities.Utility.SetData(drGridRow, Constants.StopLossVisibility, Visibility.Visible);

                    // ValueVisibility follows the same keep-or-collapse rule in both update
                    // methods.
                    if (!Utility.IsNullOrEmpty(Utility.ConvertToString(Utilities.Utility.GetData(drGridRow, Constants.ValueVisibility)))
                        && (Visibility)Utilities.Utility.GetData(drGridRow, Constants.ValueVisibility) == Visibility.Visible)
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.ValueVisibility, Visibility.Visible);
                    }
                    else
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.ValueVisibility, Visibility.Collapsed);
                    }
                }
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Ex.Message); }
        }
        #endregion UpdateTradeReport

        #region UpdateOrderReport

        /// <summary>
        /// Order-report counterpart of UpdateTradeReport. It rebuilds dtReportDetails from table 13
        /// and then sets the visibility flags of the matching dtOrderReport rows, with
        /// LimitPriceVisibility forced to Visible and StopLossVisibility kept or collapsed.
        /// </summary>
        public void UpdateOrderReport(string RequestID)
        {
            try
            {
                // After these two assignments, dtReportDetails holds the result of Utility.Clone
                // on table 13.
                dtReportDetails = Utilities.Utility.CopyDataTableStruct(Utilities.Utility.GetDataTable(Global.DataContext.DynamicRequestDatasetObj, 13));
                dtReportDetails = Utilities.Utility.Clone(Utilities.Utility.GetDataTable(Global.DataContext.DynamicRequestDatasetObj, 13));

                foreach (DataRow drGridRow in Utilities.Utility.SelectDataRow(ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport, Constants.ReportID + GetGridRequestID(RequestID) + Constants.Quote))
                {
                    Utilities.Utility.SetData(drGridRow, Constants.TiggerStopLossVisibility, Visibility.Visible);

                    // TriggerPriceVisibility stays Visible only when it is already Visible.
                    // Otherwise it ends as Collapsed, after the two writes in the else branch.
                    if (!Utility.IsNullOrEmpty(Utility.ConvertToString(Utilities.Utility.GetData(drGridRow, Constants.TriggerPriceVisibility)))
                        && (Visibility)Utilities.Utility.GetData(drGridRow, Constants.TriggerPriceVisibility) == Visibility.Visible)
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.TriggerPriceVisibility, Visibility.Visible);
                    }
                    else
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.TriggerPriceVisibility, Visibility.Visible);
                        Utilities.Utility.SetData(drGridRow, Constants.TriggerPriceVisibility, Visibility.Collapsed);
                    }

                    // LimitPriceVisibility is set to Visible on every matched order row without
                    // checking its current value.
                    Utilities.Utility.SetData(drGridRow, Constants.LimitPriceVisibility, Visibility.Visible);

                    // StopLossVisibility keeps Visible only when its value has text and is already
                    // Visible, and is collapsed in every other case.
                    if (!Utility.IsNullOrEmpty(Utility.ConvertToString(Utilities.Utility.GetData(drGridRow, Constants.StopLossVisibility)))
                        && (Visibility)Utilities.Utility.GetData(drGridRow, Constants.StopLossVisibility) == Visibility.Visible)
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.StopLossVisibility, Visibility.Visible);
                    }
                    else
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.StopLossVisibility, Visibility.Collapsed);
                    }

                    if (!Utility.IsNullOrEmpty(Utility.ConvertToString(Utilities.Utility.GetData(drGridRow, Constants.ValueVisibility)))
                        && (Visibility)Utilities.Utility.GetData(drGridRow, Constants.ValueVisibility) == Visibility.Visible)
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.ValueVisibility, Visibility.Visible);
                    }
                    else
                    {
                        Utilities.Utility.SetData(drGridRow, Constants.ValueVisibility, Visibility.Collapsed);
                    }

                    // ConvertnotifyOrderReportModel runs inside the loop, once per matched row,
                    // always on the same dtReportDetails. When no row matches, it is not called at
                    // all.
                    Utilities.Utility.ConvertnotifyOrderReportModel(dtReportDetails);
                }
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Utility.ConvertToString(Ex)); }
        }

        #endregion UpdateOrderReport

        /// <summary>
        /// Handles a visibility change of the sender tab item. When the item becomes visible, it
        /// reads IsVisible into a local and changes nothing else.
        /// </summary>
        private void OrderHistory_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // The cast uses as, so a sender that is not a TabItem gives null. Reading
                // IsVisible on null then throws, and the catch below reports it.
                TabItem tabItem = sender as TabItem;

                // object.Equals on the boxed new value is true only for a boolean true, so both
                // false and null skip the block.
                if (object.Equals(e.NewValue, true))
                {
                    bool isTabVisible = tabItem.IsVisible;
                }
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Utility.ConvertToString(Ex)); }
        }

        /// <summary>
        /// Same steps as OrderHistory_IsVisibleChanged, applied to the sender tab item of this
        /// handler.
        /// </summary>
        private void Bracket_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                TabItem tabItem = sender as TabItem;

                if (object.Equals(e.NewValue, true))
                {
                    bool isTabVisible = tabItem.IsVisible;
                }
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Utility.ConvertToString(Ex)); }
        }

        /// <summary>
        /// Same steps as OrderHistory_IsVisibleChanged, applied to the sender tab item of this
        /// handler.
        /// </summary>
        private void TradeHistory_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                TabItem tabItem = sender as TabItem;

                if (object.Equals(e.NewValue, true))
                {
                    bool isTabVisible = tabItem.IsVisible;
                }
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Utility.ConvertToString(Ex)); }
        }

        /// <summary>
        /// Same steps as OrderHistory_IsVisibleChanged, applied to the sender tab item of this
        /// handler.
        /// </summary>
        private void Trailing_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                TabItem tabItem = sender as TabItem;

                if (object.Equals(e.NewValue, true))
                {
                    bool isTabVisible = tabItem.IsVisible;
                }
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Utility.ConvertToString(Ex)); }
        }

        #endregion IsVisibleChanged

        #endregion Event Handlers

        #region Grid Events

        #region grdTradeHistory_ColumnsPopulated

        /// <summary>
        /// Passes the grid that raised ColumnsPopulated to ChangeTradeColumnHeader. A sender that
        /// is not a GridControl is passed on as null.
        /// </summary>
        private void grdTradeHistory_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                ChangeTradeColumnHeader(sender as GridControl);
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Utility.ConvertToString(Ex)); }
        }

        #endregion grdTradeHistory_ColumnsPopulated

        #region grdTrailHistory_ColumnsPopulated

        /// <summary>
        /// Gives the trailing grid fixed headings. TrailingLimit is shown as High_Low, TradeRefNo
        /// as TMNo and DisclosedQty as TriggerDiff. The renames run in order, so an exception part
        /// way through leaves the earlier headings changed.
        /// </summary>
        private void grdTrailHistory_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                GridControl grdcontrol = sender as GridControl;

                grdcontrol.Columns[Constants.ScripName].Header = Constants.Script_Name;
                grdcontrol.Columns[Constants.LimitPrice].Header = Constants.Rate;
                grdcontrol.Columns[Constants.TrailingLimit].Header = Constants.High_Low;
                grdcontrol.Columns[Constants.TradeRefNo].Header = Constants.TMNo;
                grdcontrol.Columns[Constants.TriggerPrice].Header = Constants.Trigger;
                grdcontrol.Columns[Constants.DisclosedQty].Header = Constants.TriggerDiff;
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Utility.ConvertToString(Ex)); }
        }
        #endregion grdTrailHistory_ColumnsPopulated

        #region SaveOrder

        /// <summary>
        /// Exports a grid to Excel from its context menu. The target grid is found by walking from
        /// the clicked MenuItem to its parent ContextMenu and then to that menu's PlacementTarget.
        /// </summary>
        private void mnuTrailSaveOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem csbtnTrailSaveOrder = sender as MenuItem;
                ContextMenu contextMenu = csbtnTrailSaveOrder.Parent as ContextMenu;
                GridControl trailRequest = contextMenu.PlacementTarget as GridControl;

                // The Reports\exports folder under AppPath is created when it does not exist yet.
                DirectoryInfo oDirectoryInfo = new DirectoryInfo(Global.Constants.DAL.AppPath + "\\Reports\\exports");
                if (oDirectoryInfo.Exists == false)
                {
                    oDirectoryInfo.Create();
                }

                var SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.DefaultExt = Constants.Xls;
                SaveDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\Reports\\exports";
                // The suggested file name is AppPath followed by a fixed prefix and the exchange
                // time as a 14-digit timestamp down to the second, so exports made in different
                // seconds get different names.
                SaveDialog.FileName = Global.Constants.DAL.AppPath + "Paper_Trade_Report_" + Global.Constants.ExchangeTime.ToString("yyyyMMddHHmmss");
                SaveDialog.Filter = "Excel Workbook (.xls)|*.xls";
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    PrintableControlLink PrintLink = new PrintableControlLink((DevExpress.Xpf.Grid.TableView)gridControl.View);

                    // IndexOf must be greater than 0, so a name that contains Xlsx after its first
                    // character takes the xlsx path. That path exports through a
                    // PrintableControlLink built on the view of gridControl, and every other name
                    // is exported as xls from the view of trailRequest.
                    if (SaveDialog.FileName.IndexOf(Constants.Xlsx) > 0)
                    {
                        PrintLink.ExportToXlsx(SaveDialog.FileName);
                    }
                    else
                    {
                        TableView tableView = (trailRequest.View as DevExpress.Xpf.Grid.TableView);

                        // The grid layout is saved to memory before grouping is switched off for
                        // the export. It is restored afterwards, so the user's grouping and column
                        // layout come back once the file is written.
                        using (MemoryStream memOldLayOutStream = new MemoryStream())
                        {
                            trailRequest.SaveLayoutToStream(memOldLayOutStream);

                            // Seeking back to the start is needed so that RestoreLayoutFromStream
                            // reads the saved layout from its beginning rather than from the end
                            // of the stream.
                            long streamPosition = memOldLayOutStream.Seek(0, SeekOrigin.Begin);

                            tableView.AllowGrouping = false;

                            XlsExportOptions exportOptions = new XlsExportOptions();
                            // ShowGridLines adds cell borders to the exported xls file.
                            exportOptions.ShowGridLines = true;
                            tableView.ExportToXls(SaveDialog.FileName, exportOptions);

                            // The export message is shown with a single OK button after the file
                            // is written. Grouping and the saved layout are restored only after
                            // this call returns.
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult msg = Utilities.Utility.ShowMessage(Constants.MsgOrderExport, Utilities.Utility.GetParent(), Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

                            tableView.AllowGrouping = true;

                            trailRequest.RestoreLayoutFromStream(memOldLayOutStream);
                        }
                    }
                }
            }
            catch (Exception Ex)
            { GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.GetCurrentMethod() + Constants.MessageSeperator + Ex.Message + Constants.MessageSeperator + Ex.StackTrace); }
        }

        #endregion SaveOrder
        #endregion Grid Events
    }
}
