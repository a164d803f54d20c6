/*
 * Handles the menu and button actions of the admin report screen. The two transfer handlers check
 * the focused grid row and the entered quantity, then build an OrderReportHeader and a
 * ShareMovement message and hand them to GenerateRequestReport, SendRequest and
 * ApplyTransactionLimits. The layout handlers turn the current report selections into a file name
 * and save or delete a grid layout XML under FoldersPath.Reference.LayoutPath. ShowHideMenuItem
 * first sets a fixed group of items to one enabled state, then turns some back on or off depending
 * on bv.SelectedIndex, the bx selection, the focused row's status columns and admin checks. Most
 * actions end with ShowHideClearButton, called with the action just performed, and most handlers
 * log exceptions through GeneralEvents instead of letting them propagate.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep : UserControl
    {
        /// <summary>
        /// Sends the transfer request for the focused row. The path taken depends on the text of
        /// fi.Content: "DP to Margin" goes to SendShare, the two "Request To" labels build a
        /// buy-side message with code 1141, and any other text does nothing.
        /// </summary>
        private void btnDPtoMagin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing happens unless a row is focused and has data. A negative handle means no
                // data row is focused.
                if ((gv.FocusedRowHandle >= 0) && (gv.FocusedRowData != null))
                {
                }
                else
                {
                    return;
                }

                switch ((fi.Content.ToString()))
                {
                    case "DP to Margin":
                        {
                            // This branch skips the remarks and quantity checks below. SendShare
                            // receives only the DeliveryOD option.
                            SendShare(ReportOptions.DeliveryOD);
                            break;
                        }
                    case "Request To DP":
                    case "Request To Margin":
                        {
                            // Remarks are required. Null text and whitespace-only text are both
                            // rejected before any quantity is read.
                            if (((fh.Text as string) == null) || (((fh.Text as string) as string).Trim().Length == 0))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please add remarks.", "Dealer Desk", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return;
                            }
                            // The upper limit comes from the focused row's RequestQuantity cell.
                            // The Margin to DP handler reads TransferQuantity instead.
                            double mQty = Convert.ToDouble(dy.GetCellValue(gv.FocusedRowHandle, "RequestQuantity"));
                            double mTransferQty = Global.Utility.ConvertToDouble(ff.Text as string);
                            // Any value below 1 is rejected, so zero and negative entries fail
                            // here, before the upper bound is checked.
                            if (mTransferQty < 1)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Transfer quantity is Invalid.", "Dealer Desk", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return;
                            }
                            // Worked example: with RequestQuantity 100, an entry of 150 stops here
                            // and an entry of 100 or 50 goes on. The two values are equal at the
                            // limit, and that passes.
                            if (mTransferQty > mQty)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Transfer quantity can’t be more than Request qty.", "Dealer Desk", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return;
                            }
                            // 1141 is used twice: as the input to GetRequestCode and as the
                            // header's MessageLength text. The Margin to DP handler uses 1142 in
                            // the same two places.
                            int msg = 1141;
                            string mRequestID = (msg).ToString().GetRequestCode(Constants.ReqPrefix.ShareMovement);
                            OrderReportHeader objHeader = new OrderReportHeader();
                            objHeader.SessionId = (Constants.SessionID).ToString();
                            objHeader.MessageLength = (msg).ToString();
                            objHeader.RequestId = mRequestID;
                            objHeader.Version = Constants.CashVersion.VERSION_2;
                            objHeader.NoOfRecords = Constants.NO_OF_RECORDS;
                            objHeader.Filler1 = Constants.NO_OF_RECORDS;
                            // The header's ClientCode stays empty. The client is carried on the
                            // message body through BCLIENT_CODE, which is read from the grid row.
                            objHeader.ClientCode = "";
                            objHeader.BClientCode = Constants.ReqPrefix.ShareMovement;
                            ShareMovement mMessageData = new ShareMovement();



                            mMessageData.Header = objHeader;
                            mMessageData.BCLIENT_CODE = (dy.GetCellValue(gv.FocusedRowHandle, "CLIENT_CODE")).ToString();
                            mMessageData.PAGE_CODE = (Constants.DEFAULT_GLOBALCLIENT);
                            mMessageData.BSE_SCRIP_CODE = ReportData.ShareMovementScrip_BSE_Scrip_Code;
                            // "B" marks this direction. The reverse handler sends the same message
                            // shape with "S".
                            mMessageData.BUY_SELL_TYPE = "B";
                            mMessageData.QUERY_DEPTH = Constants.DEFAULT_QUERYDEPTH;
                            mMessageData.Remarks = (fh.Text as string);
                            mMessageData.TRADE_QTY = mTransferQty.ToString();
                            // The request ID is stored in ReportData before SendRequest runs, so
                            // it is already set when the request goes out.
                            ReportData.LastCashRequestID = mRequestID;
                            // Only the header goes into GenerateRequestReport. The full message,
                            // turned into a string, goes to ApplyTransactionLimits after the
                            // request has been sent.
                            RequestReportInfo requestReport = GenerateRequestReport(objHeader);
                            SendRequest(requestReport, ReportsName.ShareMovementReport);
                            ApplyTransactionLimits(mMessageData.ToString());
                            ShowHideClearButton((Constants.eUserAction.DPtoMargin));
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddEventLog("Error btnReqFunds_Click() " + ex.Message + " " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Builds and sends the reverse transfer, with sell side "S" and code 1142. It has no
        /// fi.Content switch and no remarks check, so an empty fh.Text is sent as the Remarks.
        /// </summary>
        private void btnMagintoDP_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((gv.FocusedRowHandle >= 0) && (gv.FocusedRowData != null))
                {
                }
                else
                {
                    return;
                }

                // The upper limit here is the focused row's TransferQuantity cell. If that cell
                // converts to 40, an entry of 41 is rejected and an entry of 40 is accepted.
                double mQty = Convert.ToDouble(dy.GetCellValue(gv.FocusedRowHandle, "TransferQuantity"));
                double mTransferQty = Global.Utility.ConvertToDouble(ff.Text as string);
                // The same order as the other handler: first the lower bound of 1, then the upper
                // bound taken from the row.
                if (mTransferQty < 1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Transfer quantity is Invalid.", "Dealer Desk", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
                if (mTransferQty > mQty)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Transfer quantity can’t be more than Request qty.", "Dealer Desk", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
                int msg = 1142;
                string mRequestID = (msg).ToString().GetRequestCode(Constants.ReqPrefix.ShareMovement);
                OrderReportHeader objHeader = new OrderReportHeader();
                objHeader.SessionId = (Constants.SessionID).ToString();
                objHeader.MessageLength = (msg).ToString();
                objHeader.RequestId = mRequestID;
                objHeader.Version = Constants.CashVersion.VERSION_2;
                objHeader.NoOfRecords = Constants.NO_OF_RECORDS;
                objHeader.Filler1 = Constants.NO_OF_RECORDS;
                objHeader.ClientCode = "";
                objHeader.BClientCode = Constants.ReqPrefix.ShareMovement;
                ShareMovement mMessageData = new ShareMovement();

                mMessageData.Header = objHeader;
                mMessageData.BCLIENT_CODE = (dy.GetCellValue(gv.FocusedRowHandle, "CLIENT_CODE")).ToString();
                mMessageData.PAGE_CODE = (Constants.DEFAULT_GLOBALCLIENT);
                mMessageData.BSE_SCRIP_CODE = ReportData.ShareMovementScrip_BSE_Scrip_Code;
                mMessageData.BUY_SELL_TYPE = "S";
                mMessageData.QUERY_DEPTH = Constants.DEFAULT_QUERYDEPTH;
                mMessageData.Remarks = (fh.Text as string);
                mMessageData.TRADE_QTY = mTransferQty.ToString();
                ReportData.LastCashRequestID = mRequestID;
                RequestReportInfo requestReport = GenerateRequestReport(objHeader);
                // The request is tagged with MarginToDPReport rather than ShareMovementReport. The
                // message type is the same ShareMovement in both handlers.
                SendRequest(requestReport, ReportsName.MarginToDPReport);
                ApplyTransactionLimits(mMessageData.ToString());
                ShowHideClearButton((Constants.eUserAction.MarginToDP));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddEventLog("Error btnMagintoDP_Click() " + ex.Message + " " + ex.StackTrace);
            }

        }


        /// <summary>
        /// Saves the grid layout to an XML file whose name is built from the current report
        /// selections. The remove handler builds the name with the same rules, so the two must
        /// change together to keep finding the same file.
        /// </summary>
        private void mnuSaveLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                string mFileName = string.Empty;
                // Four fixed report names use only the bv text. Quarterly Report puts the ca
                // selection in front of it. Every other report uses a "Report.Layout." prefix with
                // the bx text, spaces removed.
                switch ((bv.SelectedItem.ToString()))
                {
                    case "SCRIP DETAILS REPORT":
                    case "Capital Friendly Clients":
                    case "Capital Friendly Dealers":
                    case "Shortage Report":
                        {
                            // The bv text keeps its spaces. For example, "Shortage Report" becomes
                            // "Report.Shortage Report.xml".
                            mFileName = "Report." + (bv.SelectedItem.ToString()) + ".xml";
                            break;
                        }
                    case "Quarterly Report":
                        {
                            // If ca has "Q1" selected, the result is "Report.Q1Quarterly
                            // Report.xml". There is no separator between the two selections.
                            mFileName = "Report." + (ca.SelectedItem == null ? null : ca.SelectedItem.ToString()) + (bv.SelectedItem.ToString()) + ".xml";
                            break;
                        }
                    default:
                        {
                            // Worked example: bx "Cash Equity" with bv "Holdings" gives
                            // "Report.Layout.CashEquityHoldings.xml". Only the bx text has its
                            // spaces removed.
                            mFileName = "Report.Layout." + (bx.SelectedItem.ToString()).Replace(" ", "") + (bv.SelectedItem.ToString()) + ".xml";
                            break;
                        }
                }
                // Creates the layout folder if needed, so the first save on a machine does not
                // fail because the directory is missing.
                DirectoryInfo mPath = new DirectoryInfo(FoldersPath.Reference.LayoutPath);
                if (!mPath.Exists)
                {
                    mPath.Create();
                }

                // The file name is appended straight to LayoutPath with no separator added, so any
                // trailing separator must come from LayoutPath itself.
                StringBuilder mFile = new StringBuilder().Append(FoldersPath.Reference.LayoutPath).Append(mFileName);
                dy.SaveLayoutToXml((mFile).ToString());
                ShowHideClearButton(Constants.eUserAction.GridSaveLayoutFromFile);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddEventLog(("Error While Saving Grid Layout of Decmat." + ex.Message));
            }

        }

        /// <summary>
        /// Deletes the saved layout file for the current selections. The name rules must match
        /// mnuSaveLayout_ItemClick exactly, or the file written there is never found.
        /// </summary>
        private void mnuRemoveLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                string mFileName = string.Empty;
                switch ((bv.SelectedItem.ToString()))
                {
                    case "SCRIP DETAILS REPORT":
                    case "Capital Friendly Clients":
                    case "Capital Friendly Dealers":
                    case "Shortage Report":
                        {
                            mFileName = "Report." + (bv.SelectedItem.ToString()) + ".xml";
                            break;
                        }
                    case "Quarterly Report":
                        {
                            // As in the save path, a missing ca selection concatenates as an
                            // empty string.
                            mFileName = "Report." + (ca.SelectedItem == null ? null : ca.SelectedItem.ToString()) + (bv.SelectedItem.ToString()) + ".xml";
                            break;
                        }
                    default:
                        {
                            mFileName = "Report.Layout." + (bx.SelectedItem.ToString()).Replace(" ", "") + (bv.SelectedItem.ToString()) + ".xml";
                            break;
                        }
                }
                // The folder is only checked here, never created. A missing folder or a missing
                // file simply leaves nothing to delete.
                if (new DirectoryInfo(FoldersPath.Reference.LayoutPath).Exists)
                {
                    string mFullFilePath = (FoldersPath.Reference.LayoutPath + mFileName);
                    if ((File.Exists(mFullFilePath)))
                    {
                        // The attributes are reset to Normal first because File.Delete throws on a
                        // read-only file.
                        File.SetAttributes(mFullFilePath, FileAttributes.Normal);
                        File.Delete(mFullFilePath);
                    }
                }
                // This call runs whether or not a file was actually deleted.
                ShowHideClearButton(Constants.eUserAction.GridRestoreLayoutFromFile);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddEventLog(("Error While Removing Grid Layout of Decmat." + ex.Message));
            }

        }

        /// <summary>
        /// Passes this control and two nulls to ExportReport, then reports the export action.
        /// </summary>
        private void mnuSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExportReport(this, null, null);
            ShowHideClearButton(Constants.eUserAction.ExportReport);
        }

        /// <summary>
        /// Passes a fresh, empty RoutedEventArgs to RefreshReport, with this control as both of the
        /// first two arguments.
        /// </summary>
        private void mnugetlatest_ItemClick(object sender, ItemClickEventArgs e)
        {
            RefreshReport(this, this, new RoutedEventArgs());
            ShowHideClearButton(Constants.eUserAction.RefreshReport);
        }

        /// <summary>
        /// Returns false only when the focused row's client code is in the relevant ReportData list
        /// and SearchClientExist returns false. In every other case, including an exception, which
        /// is logged, it returns true.
        /// </summary>
        bool CreateTicket()
        {
            try
            {
                // The CLIENT_CODE column is checked against ClientShareReportClients. Only if that
                // column is absent is ClientCode checked against CreateClientList. A grid with
                // neither column returns true.
                if ((dy.Columns["CLIENT_CODE"]) != null)
                {
                    // Because && short-circuits, SearchClientExist runs only for a client already
                    // in the list.
                    if ((ReportData.ClientShareReportClients.Contains(dy.GetCellValue(gv.FocusedRowHandle, "CLIENT_CODE").ToString()) && !SearchClientExist()))
                    {
                        return false;
                    }
                }
                else if ((dy.Columns["ClientCode"]) != null)
                {
                    // The check has the same logic as the CLIENT_CODE branch, written as nested
                    // ifs.
                    if ((ReportData.CreateClientList.Contains(dy.GetCellValue(gv.FocusedRowHandle, "ClientCode").ToString())))
                    {
                        if (!SearchClientExist())
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddEventLog(("Error While creation of Client in Dealer Desk." + ex.Message + ex.StackTrace));
            }
            return true;
        }

        private void mnuAddMarketWatch_ItemClick(object sender, ItemClickEventArgs e)
        {
            AddMarketWatch(this, null, null);
        }

        /// <summary>
        /// Any change of report selection rebuilds the pending request through PrepareNewRequest.
        /// </summary>
        private void cmbReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrepareNewRequest(this);
        }

        /// <summary>
        /// Sets the enabled state of the menu items from bv.SelectedIndex. Every item in the first
        /// group is set to e, then each case below turns some items back on or off. An item a case
        /// does not touch keeps the value of e.
        /// </summary>
        private void ShowHideMenuItem(bool e)
        {
            try
            {
                // ed and ey are not part of this first group. ey keeps its earlier state unless
                // bv.SelectedIndex is between 0 and 6, and ed's content is only set for indexes 0
                // to 2.
                ez.IsEnabled = e;
                fa.IsEnabled = e;
                fb.IsEnabled = e;
                eh.IsEnabled = e;
                ei.IsEnabled = e;
                ej.IsEnabled = e;
                fc.IsEnabled = e;
                ee.IsEnabled = e;
                ef.IsEnabled = e;
                eg.IsEnabled = e;
                ek.IsEnabled = e;
                el.IsEnabled = e;
                em.IsEnabled = e;
                en.IsEnabled = e;
                eq.IsEnabled = e;
                er.IsEnabled = e;
                ew.IsEnabled = e;
                ex.IsEnabled = e;
                eo.IsEnabled = e;
                ep.IsEnabled = e;
                es.IsEnabled = e;
                et.IsEnabled = e;
                eu.IsEnabled = e;
                ev.IsEnabled = e;

                switch ((bv.SelectedIndex))
                {
                    // For index 0, ee through ei and ey through fb are enabled even when e is
                    // false.
                    case 0:
                        {
                            ed.Content = (Constants.ClosePosition);
                            ee.IsEnabled = true;
                            ef.IsEnabled = true;
                            eg.IsEnabled = true;
                            eh.IsEnabled = true;
                            ei.IsEnabled = true;
                            // Collection, Payment or Journal enables ej.
                            if (((bx.SelectedItem.ToString()) == "Collection")
                                        || ((bx.SelectedItem.ToString()) == "Payment")
                                        || ((bx.SelectedItem.ToString()) == "Journal"))
                            {
                                ej.IsEnabled = true;
                            }

                            ey.IsEnabled = true;
                            ez.IsEnabled = true;
                            fa.IsEnabled = true;
                            fb.IsEnabled = true;
                            // && binds tighter than ||, so this is true when Message_Type is
                            // "DPDescription" or SendMMR is "SENDMMR", each tested only when it is
                            // not null. The ToUpper call turns "SendMMR" into "SENDMMR", so a cell
                            // holding "SendMMR" with that mixed case does not match.
                            if ((dy.GetFocusedRowCellValue("Message_Type")) != null && (dy.GetFocusedRowCellValue("Message_Type")).ToString().Trim() == "DPDescription" || (dy.GetFocusedRowCellValue("SendMMR")) != null && ((dy.GetFocusedRowCellValue("SendMMR")).ToString().Trim() == "SendMMR".ToUpper()))
                            {
                                // Any one of four status cases turns the VerifyDPtoMargin option
                                // on. Rejected and Allocated always qualify. Matched also needs
                                // AuthorizationStatus above zero and one of the two approval
                                // comments. Reject or Committed needs only the approval comment.
                                if ((((dy.GetFocusedRowCellValue("DMSTATUS")).ToString().Trim() == (Constants.OrderStatus.Rejected).ToString().Trim()))
                                            || ((dy.GetFocusedRowCellValue("DMSTATUS")).ToString().Trim() == "Allocated")
                                            || (((dy.GetFocusedRowCellValue("DMSTATUS")).ToString().Trim() == (Constants.OrderStatus.Matched).ToString().Trim()) && ((((dy.GetFocusedRowCellValue("AuthorizationStatus")).ToString().ToLong()) > 0) && (((dy.GetFocusedRowCellValue("CM_COMMENTS")).ToString() == "Pending Approval") || ((dy.GetFocusedRowCellValue("CM_COMMENTS")).ToString() == "Sent for Approval"))))
                                            || ((((dy.GetFocusedRowCellValue("DMSTATUS")).ToString().Trim() == (Constants.OrderStatus.Reject).ToString().Trim()) || ((dy.GetFocusedRowCellValue("DMSTATUS")).ToString().Trim() == "Committed")) && (((dy.GetFocusedRowCellValue("CM_COMMENTS")).ToString() == "Pending Approval") || ((dy.GetFocusedRowCellValue("CM_COMMENTS")).ToString() == "Sent for Approval"))))
                                {
                                    // Any null in DMSTATUS, AuthorizationStatus or CM_COMMENTS
                                    // throws when ToString is called on it. The catch below logs
                                    // the exception, and the rest of this case is skipped.
                                    ShowHideClearButton((ReportOptions.VerifyDPtoMargin), true);
                                }
                                else
                                {
                                    ShowHideClearButton((ReportOptions.VerifyDPtoMargin), false);
                                }
                            }
                            else
                            {
                                ShowHideClearButton((ReportOptions.VerifyDPtoMargin), false);
                            }
                            break;
                        }
                    case 1:
                        {
                            ed.Content = Constants.ClosePosition;
                            ey.IsEnabled = true;
                            // For Collection, Payment or Journal, each break below leaves the
                            // whole switch. So eo and ep are enabled only for the other bx values,
                            // and never together with ek through er.
                            if (((bx.SelectedItem.ToString()) == "Collection")
                                        || ((bx.SelectedItem.ToString()) == "Payment")
                                        || ((bx.SelectedItem.ToString()) == "Journal"))
                            {
                                ek.IsEnabled = true;
                                el.IsEnabled = true;
                                em.IsEnabled = true;
                                en.IsEnabled = true;
                                eq.IsEnabled = true;
                                er.IsEnabled = true;
                                // Only an admin login can go on to ew and ex. ew needs
                                // EnableResetLayout as well. ex also needs
                                // CheckAuthenticationForMessages, and it is checked even when ew
                                // stayed off.
                                if (!ReportData.IsAdminLogin())
                                {
                                    break;
                                }
                                if (OrderReportHeader.EnableResetLayout())
                                {
                                    ew.IsEnabled = true;
                                }
                                if (!OrderReportHeader.CheckAuthenticationForMessages())
                                {
                                    break;
                                }
                                ex.IsEnabled = true;
                                break;
                            }
                            eo.IsEnabled = true;
                            ep.IsEnabled = true;
                            break;
                        }
                    case 2:
                        {
                            ed.Content = Constants.ClosePosition;
                            ey.IsEnabled = true;
                            es.IsEnabled = true;
                            et.IsEnabled = true;
                            eu.IsEnabled = true;
                            ev.IsEnabled = true;
                            if (((bx.SelectedItem.ToString()) == "Collection")
                                        || ((bx.SelectedItem.ToString()) == "Payment")
                                        || ((bx.SelectedItem.ToString()) == "Journal"))
                            {
                                // Index 2 uses the same admin gating for ew and ex as index 1, but
                                // with nested ifs. es through ev and ey are enabled first for
                                // every bx value.
                                if (ReportData.IsAdminLogin())
                                {
                                    if (OrderReportHeader.EnableResetLayout())
                                    {
                                        ew.IsEnabled = true;
                                    }
                                    if (OrderReportHeader.CheckAuthenticationForMessages())
                                    {
                                        ex.IsEnabled = true;
                                    }
                                }
                            }
                            break;
                        }
                    // Indexes 4 and 5 only turn ey on. Every other item in the first group keeps
                    // the value of e.
                    case 4:
                    case 5:
                        {
                            ey.IsEnabled = true;
                            break;
                        }
                    // Indexes 3 and 6 turn ey off. Any index outside 0 to 6 matches no case and
                    // leaves ey unchanged.
                    case 3:
                    case 6:
                        {
                            ey.IsEnabled = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddEventLog(this, "Error While Setting OM Report menu Items" + ex.Message + ex.StackTrace);
            }

        }
    }
}
